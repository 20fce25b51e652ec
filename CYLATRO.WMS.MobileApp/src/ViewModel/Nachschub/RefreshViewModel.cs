/*
 * Base for entries that fetch a quantity through AnzahlServiceRequest and keep their title current
 * while it loads. On success the result goes to SetMengeFromServiceReqest and the title is
 * rebuilt. On an exception null is passed instead, so subclasses must accept null. While the
 * request reports that it is refreshing, a 500 ms timer rebuilds the title on every tick, and the
 * timer is stopped once refreshing ends.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Timers;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public abstract partial class RefreshViewModel<TModel, TServiceReqest> : PreviewModel<TModel> where TModel : class where TServiceReqest : IServiceObjectRequest<TModel>
    {
        private Timer _refreshingTimer;

        /// <summary>
        /// True by default; NachschublisteViewModel sets it to false in its constructor.
        /// </summary>
        protected bool CheckMenge { get; set; } = true;

        protected RefreshViewModel(IBaseViewModelParams parameters, CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, TModel model) : base(parameters, model)
        {
            ConstructorFunktions(serviceProvider);
        }

        protected CYLATRO.MobileApp.Shared.Core.IServiceProvider ServiceProvider { get; set; }
        protected TServiceReqest AnzahlServiceRequest { get; set; }

        /// <summary>
        /// Overrides that filter results, as NachschublisteViewModel does, must call this base to
        /// store the quantity and update the title.
        /// </summary>
        protected virtual void AnzahlServiceRequest_OnSucceeded()
        {
            SetMengeFromServiceReqest(AnzahlServiceRequest.Result);
            UpdateTitle();
        }

        private void AnzahlServiceRequestOnOnThrewException(Exception obj)
        {
            SetMengeFromServiceReqest(null);
            UpdateTitle();
        }

        /// <summary>
        /// The title is rebuilt both when refreshing starts and when it ends, besides the timer
        /// ticks in between.
        /// </summary>
        private void AnzahlServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            UpdateTitle();

            if (isRefreshing)
            {
                StartRefreshingTimer();
            }
            else
            {
                StopRefreshingTimer();
            }
        }

        private void StartRefreshingTimer()
        {
            // Any earlier timer is stopped before a new one replaces it, so only the latest timer
            // of this instance keeps firing.
            _refreshingTimer?.Stop();
            _refreshingTimer = new Timer
            {
                Interval = 500
            };

            _refreshingTimer.Elapsed += RefreshingTimer_Elapsed;
            _refreshingTimer.Start();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so UpdateTitle runs off the
        /// UI thread here.
        /// </summary>
        private void RefreshingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            UpdateTitle();
        }

        private void StopRefreshingTimer()
        {
            _refreshingTimer?.Stop();
        }

        /// <summary>
        /// NachschublisteViewModel returns the model's stored Menge here.
        /// </summary>
        protected abstract decimal GetMenge();

        /// <summary>
        /// Receives null when the request failed.
        /// </summary>
        protected abstract void SetMengeFromServiceReqest(TModel result);
    }
}
