/*
 * Drives the popup where a picker confirms the storage place of the current pick position by
 * scanning or typing it. The expected place comes from the pick domain's current position, and a
 * case-insensitive match confirms at once. Any other input goes to the server lookup request. That
 * request's success handler offers to swap the position to the returned place through an
 * accept-or-cancel alert, and its failure handler reports the error. Lookup results are handled
 * only while the page is shown, and the outcome leaves the popup through OnLagerplatzBestaetigt or
 * OnCancel.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    using System;
    using System.Linq;
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.MobileApp.Shared.Core.Service.Requests;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Domain;
    using CYLATRO.WMS.MobileApp.Model.Picklisten;
    using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;

    public class LagerPlatzBestaetigungViewModel : PageViewModel, IPopupViewModel
    {
        /// <summary>
        /// The same id shows the progress dialog before a lookup and dismisses it in both result
        /// handlers, so these calls must keep using it together.
        /// </summary>
        private const string ProgressDialogId = nameof(LagerPlatzBestaetigungViewModel);

        /// <summary>
        /// Shared lookup request whose PicklistenPosId and Name are filled on each submit; its
        /// result events are handled only between OnAppearing and OnDisappearing.
        /// </summary>
        private readonly IGetLagerPlatzForKommissionierungByNameServiceRequest _getLagerPlatzForKommissionierungByNameServiceRequest;

        /// <summary>
        /// Place name the current pick position expects; input is compared against it, and the swap
        /// alert shows it as the old place.
        /// </summary>
        private string _confirmedLagerPlatz;

        private string _lagerPlatz;

        private IPickDomain _pickDomain;

        public LagerPlatzBestaetigungViewModel(
            IPageViewModelParams parameters,
            IGetLagerPlatzForKommissionierungByNameServiceRequest getLagerPlatzForKommissionierungByNameServiceRequest)
            : base(parameters)
        {
            if (getLagerPlatzForKommissionierungByNameServiceRequest is null)
            {
                throw new ArgumentNullException(nameof(getLagerPlatzForKommissionierungByNameServiceRequest));
            }

            _getLagerPlatzForKommissionierungByNameServiceRequest = getLagerPlatzForKommissionierungByNameServiceRequest;

            this.DoPlayReadySoundOnAppearing = true;

            this.Title = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_Title");
            this.Instruction = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_Instruction");
            this.LagerPlatzLabelTitle = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_Lagerplatz_Title");
            this.ConfirmationButtonTitle = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_Confirmation_Button_Title");
            this.CancelButtonTitle = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_Cancel_Button_Title");
            // Confirmation is enabled only while LagerPlatz holds non-whitespace text.
            this.ConfirmationCommand = this.CreateCommand(this.SubmitLagerPlatz, this.IsSubmitLagerPlatzEnabled, nameof(this.ConfirmationCommand));
            this.CancelCommand = this.CreateCommand(this.Cancel, nameof(this.CancelCommand));

            this.DesiredFocusIdentifier = "LagerPlatzBestaetigungLagerPlatz";
        }

        /// <summary>
        /// Raised when the place is accepted: on a matching input, when the domain has no current
        /// position, or just before a swap is performed.
        /// </summary>
        public event Action OnLagerplatzBestaetigt;

        public event Action OnCancel;

        public string ConfirmationButtonTitle { get; }

        public string CancelButtonTitle { get; }

        public RelayCommand ConfirmationCommand { get; }

        public RelayCommand CancelCommand { get; }

        public string Instruction { get; }

        public string LagerPlatzLabelTitle { get; }

        public string LagerPlatz
        {
            get => this._lagerPlatz;
            // Goes through HandleInput together with ConfirmationCommand, the command whose
            // enabled state depends on this value.
            set => this.HandleInput(ref this._lagerPlatz, value, this.ConfirmationCommand);
        }

        public IPickDomain PickDomain
        {
            get => this._pickDomain;
            set
            {
                this._pickDomain = value;

                // Without a current pick position there is nothing to check, so assigning the
                // domain confirms at once; OnLagerplatzBestaetigt handlers must be attached before
                // this assignment, or that confirmation reaches no listener.
                if (this._pickDomain?.CurrendPickPos != null)
                {
                    this.UpdateValues();
                }
                else
                {
                    this.Confirm();
                }
            }
        }

        public string ConfirmedLagerPlatz
        {
            get => this._confirmedLagerPlatz;

            private set => this.Set(ref this._confirmedLagerPlatz, value);
        }

        /// <summary>
        /// Reads through PickDomain on every access, so PickDomain must be assigned before a
        /// submit, a lookup result or UpdateValues uses it.
        /// </summary>
        private PicklistenPosition Position => this.PickDomain.CurrendPickPos;

        public override void Reset()
        {
            base.Reset();
            this.LagerPlatz = string.Empty;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Subscribed here and removed in OnDisappearing, so repeated appearances do not stack
            // handlers and results are not handled while the page is hidden.
            this._getLagerPlatzForKommissionierungByNameServiceRequest.OnSucceeded += this.LagerPlatzForKommissionierung_OnSucceeded;
            this._getLagerPlatzForKommissionierungByNameServiceRequest.OnThrewException += this.LagerPlatzForKommissionierung_OnThrewException;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this._getLagerPlatzForKommissionierungByNameServiceRequest.OnSucceeded -= this.LagerPlatzForKommissionierung_OnSucceeded;
            this._getLagerPlatzForKommissionierungByNameServiceRequest.OnThrewException -= this.LagerPlatzForKommissionierung_OnThrewException;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            this.LagerPlatz = input;
            // A scan is submitted straight away when the command allows it, with no button press.
            this.ConfirmationCommand.ExecuteIfCan();
        }

        private void UpdateValues()
        {
            this.ConfirmedLagerPlatz = this.Position.WarenLagerPlatzName;
        }

        private bool IsSubmitLagerPlatzEnabled()
        {
            return !string.IsNullOrWhiteSpace(this.LagerPlatz);
        }

        private void Cancel()
        {
            this.OnCancel?.Invoke();
        }

        private void SubmitLagerPlatz()
        {
            var lagerPlatz = this.LagerPlatz;

            if (lagerPlatz is null)
            {
                return;
            }

            // If SubmitInputCommand reports that it handled the text, no place check follows.
            if (this.SubmitInputCommand(this.LagerPlatz, s => this.LagerPlatz = s))
            {
                return;
            }

            // Case-insensitive comparison: expected "A-01-02" and scanned "a-01-02" confirm
            // without a server call.
            if (this.ConfirmedLagerPlatz.ToLower().Equals(lagerPlatz.ToLower()))
            {
                this.Confirm();
                return;
            }

            // Any other text is looked up for this pick position; the answer arrives in the
            // OnSucceeded or OnThrewException handler, not here.
            this.ProgressService.Show(ProgressDialogId);
            this._getLagerPlatzForKommissionierungByNameServiceRequest.PicklistenPosId = this.Position.Key;
            this._getLagerPlatzForKommissionierungByNameServiceRequest.Name = this.LagerPlatz;
            this._getLagerPlatzForKommissionierungByNameServiceRequest.Refresh();
        }

        private void Confirm()
        {
            this.OnLagerplatzBestaetigt?.Invoke();
        }

        private void LagerPlatzForKommissionierung_OnSucceeded()
        {
            this.ProgressService.Dismiss(ProgressDialogId);

            this.ConfirmSwapLagerPlatz(this._getLagerPlatzForKommissionierungByNameServiceRequest.ResultList);
        }

        private void LagerPlatzForKommissionierung_OnThrewException(Exception obj)
        {
            this.ProgressService.Dismiss(ProgressDialogId);

            // Exact type check: only NotFoundException itself, not a derived type, gets the
            // localized not-found message, and every other exception goes to the general handler.
            if (obj.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
            {
                var alertMessage = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_LagerPlatzNotFound_Message");
                this.TextBroadcastService.Broadcast(TextBroadcastType.Error, alertMessage);
            }
            else
            {
                this.ExceptionHandler.HandleException(obj);
            }
        }

        private void ConfirmSwapLagerPlatz(System.Collections.Generic.IEnumerable<LagerPlatzForKommissionierung> lagerPlatzList)
        {
            var oldLagerPlatz = this._confirmedLagerPlatz;
            // Only the first returned place is offered for the swap.
            var newLagerPlatz = lagerPlatzList.First();

            var alertTitle = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_SwapLagerPlatz_Title");
            var alertMessage = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_SwapLagerPlatz_Message", oldLagerPlatz, newLagerPlatz.Name);
            var alertAccept = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_SwapLagerPlatz_Accept");
            var alertCancel = this.LocalizationProvider.Localize("LagerPlatzBestaetigung_SwapLagerPlatz_Cancel");

            // The alert text gains one extra warning line for each problem found.
            if (!newLagerPlatz.MatchPicklistenVorlage)
            {
                alertMessage += "\n" + this.LocalizationProvider.Localize("LagerPlatzBestaetigung_SwapLagerPlatz_DoesntMatchPicklistenVorlage_Message");
            }

            // Free stock is current minus reserved: 10 on hand, 4 reserved and a demand of 8 leave
            // 6 < 8, so the shortfall warning is added.
            if (newLagerPlatz.AnzahlAktuell - newLagerPlatz.AnzahlReserviert < this.Position.PickAnzahl)
            {
                alertMessage += "\n" + this.LocalizationProvider.Localize("LagerPlatzBestaetigung_SwapLagerPlatz_MengeLtDemand_Message");
            }

            // The swap runs only if the user accepts the alert; cancelling it triggers nothing
            // here.
            this.AlertService.DisplayAlert(alertTitle, alertMessage, alertAccept, () => this.SwapLagerPlatz(newLagerPlatz.Key), alertCancel);
        }

        private void SwapLagerPlatz(int newLagerPlatzKey)
        {
            // Confirmation is raised before the domain swaps places, so its listeners run ahead of
            // PerformLagerplatzTauschen.
            this.Confirm();
            this.PickDomain.PerformLagerplatzTauschen(newLagerPlatzKey);
        }
    }
}
