/*
 * Rolling-picking version of the page that creates a pick list, tied to the current cart. At
 * construction the template request is limited to the cart's key. Right before the base creates
 * the list, the create request gets the cart id. While the page is visible, failures of the create
 * request go to a handler. That handler turns a missing template into an error message and passes
 * every other exception to the general handler.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class CreatePicklisteViewModel : Kommissionierung.CreatePicklisteViewModel
    {
        private readonly ICreatePicklisteServiceRequest _createPicklisteServiceRequest;

        public CreatePicklisteViewModel(
            IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IGetPicklistenVorlagenServiceRequest getPicklistenVorlagenServiceRequest,
            ICreatePicklisteServiceRequest createPicklisteServiceRequest)
            : base(
                parameters,
                rollendeKommissionierung,
                getPicklistenVorlagenServiceRequest,
                createPicklisteServiceRequest)
        {
            _createPicklisteServiceRequest = createPicklisteServiceRequest ?? throw new ArgumentNullException(nameof(createPicklisteServiceRequest));
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));
            // When no cart is set yet, the template request gets key 0.
            getPicklistenVorlagenServiceRequest.PickWagenKey = RollendeKommissionierung.Kommissionierwagen?.Key ?? 0;


            Title = LocalizationProvider.Localize("RollendeKommissionierung_CreatePickliste_Title");
            Instruction = LocalizationProvider.Localize("RollendeKommissionierung_CreatePickliste_Instruction");

        }

        /// <summary>
        /// Gibt den Platz zurück mit dem gearbeitet wird
        /// </summary>
        public IRollendeKommissionierung RollendeKommissionierung { get; }

        /// <summary>
        /// wird ausgelöst wenn sich die sichtbarkeit der VIewModel ändert
        /// </summary>
        /// <param name="isPushed"></param>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Subscribed only while the page is visible and removed again on disappearing, so the
            // handler is never attached twice.
            _createPicklisteServiceRequest.OnThrewException += CreatePicklisteServiceRequestOnThrewException;
        }

        /// <summary>
        /// wird ausgelöst wenn sich die sichtbarkeit der VIewModel ändert
        /// </summary>
        /// <param name="isPopped"></param>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            _createPicklisteServiceRequest.OnThrewException -= CreatePicklisteServiceRequestOnThrewException;
        }

        protected override void CreatePickliste(int picklistenVorlageId)
        {
            // Set before the base call so the request already carries the cart id when the base
            // method runs with the chosen template. Requires a cart to be present.
            _createPicklisteServiceRequest.KommissionierwagenId = RollendeKommissionierung.Kommissionierwagen.Key;

            base.CreatePickliste(picklistenVorlageId);
        }

        /// <summary>
        /// EventHandler wenn Servicerequest fehlgeschlagen ist
        /// </summary>
        /// <param name="obj">Excetpion die ausgelöst wurde vom Service</param>
        private void CreatePicklisteServiceRequestOnThrewException(Exception obj)
        {
            // The type is compared exactly, so a subclass of NotFoundException does not match. It
            // goes to the general exception handler instead.
            if (obj.GetType() == typeof(NotFoundException))
            {
                // The user sees that no pick list template was found. The exception is not passed
                // on.
                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                    LocalizationProvider.Localize("RollendeKommissionierung_CreatePickliste_NoPicklistenVorlage"));

                return;
            }

            ExceptionHandler.HandleException(obj);
        }
    }
}
