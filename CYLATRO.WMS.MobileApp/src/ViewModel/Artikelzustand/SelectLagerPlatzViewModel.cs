/*
 * Storage place step of the condition change: the base view model looks up the entered place, and
 * the result is stored in the shared IArtikelzustandDomain, where the article selection step reads
 * it. Beyond that, the class only sets titles and button text and passes null for the two
 * remaining base arguments.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    public class SelectLagerPlatzViewModel : Generic.SelectLagerPlatzViewModel
    {
        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ILagerPlatzMitBestandServiceRequest selectLagerPlatz, IArtikelzustandDomain artikelzustand)
            : base(parameters, selectLagerPlatz, null, null)
        {
            this.Artikelzustand = artikelzustand ?? throw new ArgumentNullException(nameof(artikelzustand));

            this.Title = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectLagerPlatz_Title));
            this.LagerPlatzTitle = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectLagerPlatz_LagerPlatz));
            this.SubmitButtonText = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectLagerPlatz_Submit_Button_Title));
        }

        public IArtikelzustandDomain Artikelzustand { get; }

        protected override void LagerPlatz_OnSucceeded()
        {
            // The looked-up place replaces any earlier one in the domain.
            this.Artikelzustand.LagerPlatz = this.LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The exact type is compared, so subclasses of NotFoundException go to the general
            // handler. An exact match shows a localized not-found error instead.
            if (e.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
            {
                var message = this.LocalizationProvider.Localize(nameof(Localization.Common.Localization.Artikelzustand_SelectLagerPlatz_LagerPlatzNotFound));
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
            }
            else
            {
                this.ExceptionHandler.HandleException(e);
            }
        }
    }
}
