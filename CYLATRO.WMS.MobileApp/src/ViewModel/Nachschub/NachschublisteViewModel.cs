/*
 * Shows one replenishment list type, with a title from the type formatter and a quantity fetched
 * through the count request inherited from RefreshViewModel. The constructor puts this entry's
 * type on that request before triggering the refresh. The success handler drops any result whose
 * request type no longer matches this entry's type. A matching result copies its Menge into the
 * model and its BereitsInBearbeitung flag into the property of the same name. A failed request
 * passes null, which leaves the stored Menge as it was.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class NachschublisteViewModel : RefreshViewModel<Model.Nachschubliste, Service.Requests.Nachschub.IGetNachschublisteMengeServiceRequest>
    {
        private readonly INachschubTypeFormatter _nachschubTypeFormatter;

        public NachschublisteViewModel(
            IBaseViewModelParams parameters, 
            CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider,
            INachschubTypeFormatter nachschubTypeFormatter,
            Nachschubliste nachschub) : base(parameters, serviceProvider, nachschub)
        {
            // Checked before UpdateTitle runs, because GetTitle uses this formatter to build the
            // title.
            _nachschubTypeFormatter = nachschubTypeFormatter ?? throw new ArgumentNullException("nachschubTypeFormatter");

            UpdateTitle();

            CheckMenge = false;
            // The type must be on the request before RefreshAnzahl, so the fetched count belongs
            // to this list type.
            AnzahlServiceRequest.NachschublisteType = DefinedModel.Type;
            RefreshAnzahl();
        }

        /// <summary>
        /// Set only from a successful, type-matching count result; it stays false until then.
        /// </summary>
        public bool BereitsInBearbeitung { get; set; }

        protected override string GetDetails()
        {
            return string.Empty;
        }

        protected override string GetTitle()
        {
            return _nachschubTypeFormatter?.FormatEnum(DefinedModel.Type);
        }

        protected override decimal GetMenge()
        {
            return DefinedModel.Menge;
        }

        protected override void AnzahlServiceRequest_OnSucceeded()
        {
            // If the request's type has changed since this entry asked for it, the result is
            // ignored entirely, title update included.
            if (DefinedModel.Type != AnzahlServiceRequest.NachschublisteType)
            {
                return;
            }
            base.AnzahlServiceRequest_OnSucceeded();

            var anzahlServiceRequest = AnzahlServiceRequest.Result;
            BereitsInBearbeitung = anzahlServiceRequest.BereitsInBearbeitung;
        }

        protected override void SetMengeFromServiceReqest(Nachschubliste result)
        {
            // The exception path in RefreshViewModel passes null here, so the last known Menge
            // stays in place.
            if (result != null)
            {
                DefinedModel.Menge = result.Menge;
            }
        }
    }
}
