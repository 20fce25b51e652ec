using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    /// <summary>
    /// Count request set-up and the title with the count behind the name.
    /// </summary>
    public abstract partial class RefreshViewModel<TModel, TServiceReqest>
    {
        /// <summary>
        /// Each view model gets its own count request, so the counts of several rows load side by
        /// side.
        /// </summary>
        private void ConstructorFunktions(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider)
        {
            ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));

            AnzahlServiceRequest = ServiceProvider.GetInstanceWithoutCaching<TServiceReqest>();
            AnzahlServiceRequest.OnSucceeded += AnzahlServiceRequest_OnSucceeded;
            AnzahlServiceRequest.OnThrewException += AnzahlServiceRequestOnOnThrewException;
            AnzahlServiceRequest.OnIsRefreshingChanged += AnzahlServiceRequest_OnIsRefreshingChanged;
        }

        /// <summary>
        /// Loads the count again; the title shows a progress marker until the answer arrives.
        /// </summary>
        public void RefreshAnzahl()
        {
            AnzahlServiceRequest.Refresh();
        }

        /// <summary>
        /// The title is the name followed by the count in brackets, e.g. "Vorlage A (3)". While the
        /// count loads, one to three dots stand in its place. A negative count (not known yet) is
        /// left out, and with CheckMenge on a count of zero too.
        /// </summary>
        protected override void UpdateTitle()
        {
            var title = GetTitle();

            if (AnzahlServiceRequest?.IsRefreshing == true)
            {
                var dots = new string('.', (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond / 500 % 3) + 1);
                Title = $"{title} ({dots})";
                return;
            }

            var menge = GetMenge();
            if (menge < decimal.Zero || (CheckMenge && menge == decimal.Zero))
            {
                Title = title;
                return;
            }

            Title = $"{title} ({MengeFormatter.FormatMenge(menge)})";
        }

        protected override void Dispose(bool disposing)
        {
            StopRefreshingTimer();

            if (AnzahlServiceRequest != null)
            {
                AnzahlServiceRequest.Cancel();
                AnzahlServiceRequest.OnSucceeded -= AnzahlServiceRequest_OnSucceeded;
                AnzahlServiceRequest.OnThrewException -= AnzahlServiceRequestOnOnThrewException;
                AnzahlServiceRequest.OnIsRefreshingChanged -= AnzahlServiceRequest_OnIsRefreshingChanged;
            }

            base.Dispose(disposing);
        }
    }
}
