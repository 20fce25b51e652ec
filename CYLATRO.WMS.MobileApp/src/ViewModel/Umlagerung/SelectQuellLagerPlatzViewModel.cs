/*
 * Relocation step that chooses the source location directly, using a request for locations that
 * hold stock. A successful lookup becomes the relocation's source location. A not-found lookup
 * shows a localized error, and any other failure goes to the exception handler.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Umlagerung
{
    public class SelectQuellLagerPlatzViewModel : SelectLagerPlatzViewModel
    {
        public SelectQuellLagerPlatzViewModel(
            IPageViewModelParams parameters,
            ILagerPlatzMitBestandServiceRequest selectLagerPlatz,
            IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> umlagerung)
            : base(parameters, selectLagerPlatz, null, null)
        {
            Umlagerung = umlagerung ?? throw new ArgumentNullException(nameof(umlagerung));
            Title = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectQuellLagerPlatz_Title));
            LagerPlatzTitle = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectQuellLagerPlatz_LagerPlatz));
            SubmitButtonText = LocalizationProvider.Localize(
                nameof(Resource.Umlagerung_SelectQuellLagerPlatz_Submit_Button_Title));
        }

        public IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey> Umlagerung { get; }

        /// <summary>
        /// Runs after the base lookup succeeds, and takes Result from the request object that the
        /// base holds.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded() =>
            Umlagerung.QuellLagerPlatz = LagerPlatzServiceRequest.Result;

        protected override void LagerPlatz_OnThrewException(Exception e)
        {
            // The type check is exact, so only NotFoundException itself gets the specific message
            // and any subclass goes to ExceptionHandler.
            if (e.GetType() == typeof(NotFoundException))
            {
                var errorMessage = LocalizationProvider.Localize(
                    nameof(Resource.Umlagerung_SelectQuellLagerPlatz_LagerPlatzNotFound));
                TextBroadcastService.Broadcast(TextBroadcastType.Error, errorMessage);
                return;
            }

            ExceptionHandler.HandleException(e);
        }
    }
}
