using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// View model for selecting an inventory location.
    /// </summary>
    public abstract class SelectLagerPlatzViewModel : AdditionalOptionsPage
    {
        /// <summary>
        /// Identifies the progress dialog shown while the port state of the automated storage is
        /// refreshed.
        /// </summary>
        private const string UpdateAutoStorePortStatusProgressDialogId = "SelectLagerPlatz.AutoStoreUpdatePortStatusProgress";

        private string _artikelOrLagerPlatz;
        private string _lagerPlatzTitle;
        private string _submitButtonText;

        /// <summary>
        /// Creates a new <see cref="SelectLagerPlatzViewModel"/>.
        /// </summary>
        /// <param name="parameters">Page view model parameters.</param>
        /// <param name="selectLagerPlatz">The service request to get a <see cref="WarenLagerPlatz"/>.</param>
        /// <param name="vorlagensetTyp">Etikettendruck condition. If null, list will be empty.</param>
        /// <param name="workflowObjectIds">Optional associated workflow object IDs. Defaults to <see cref="WorkflowObjectId.SelectLagerPlatz"/> and <see cref="WorkflowObjectId.CommonSelectLagerPlatz"/>.</param>
        /// <exception cref="ArgumentNullException">Thrown if one of the parameters is null.</exception>
        protected SelectLagerPlatzViewModel(IPageViewModelParams parameters,
            ILagerPlatzServiceRequest selectLagerPlatz,
            VorlagensetTyp[] vorlagensetTyp = null,
            WorkflowObjectId[] workflowObjectIds = null) : base(parameters, vorlagensetTyp, workflowObjectIds)
        {
            // The request is required because input submission and both result callbacks depend on
            // it.
            LagerPlatzServiceRequest = selectLagerPlatz ?? throw new ArgumentNullException(nameof(selectLagerPlatz));

            DoPlayReadySoundOnAppearing = true;
            DesiredFocusIdentifier = nameof(ArtikelOrLagerPlatz);
            SubmitArtikelOrLagerPlatzCommand = CreateCommand(ExecuteSubmitArtikelOrLagerPlatzCommand,
                IsSubmitArtikelOrLagerPlatzButtonEnabled);
        }

        /// <summary>
        /// Gets the lager platz service request.
        /// </summary>
        public ILagerPlatzServiceRequest LagerPlatzServiceRequest { get; }

        /// <summary>
        /// Gets the submit article or lager platz command.
        /// </summary>
        public RelayCommand SubmitArtikelOrLagerPlatzCommand { get; }

        /// <summary>
        /// Gets or sets the entered article or name of the <see cref="WarenLagerPlatz"/>.
        /// </summary>
        public string ArtikelOrLagerPlatz
        {
            get => _artikelOrLagerPlatz;
            // HandleInput stores the value and passes the submit command, whose enabled state
            // depends on this input.
            set => HandleInput(ref _artikelOrLagerPlatz, value, SubmitArtikelOrLagerPlatzCommand);
        }
        
        /// <summary>
        /// Gets or sets the title of the <see cref="WarenLagerPlatz"/>.
        /// </summary>
        public string LagerPlatzTitle
        {
            get => _lagerPlatzTitle;
            set => Set(ref _lagerPlatzTitle, value);
        }
        
        /// <summary>
        /// Gets or sets the text of the submit button.
        /// </summary>
        public string SubmitButtonText
        {
            get => _submitButtonText;
            set => Set(ref _submitButtonText, value);
        }

        /// <summary>
        /// Defines if the command <see cref="SubmitArtikelOrLagerPlatzCommand"/> is enabled.
        /// </summary>
        /// <returns></returns>
        public bool IsSubmitArtikelOrLagerPlatzButtonEnabled()
        {
            // Empty or whitespace-only input never enables submission.
            if (string.IsNullOrWhiteSpace(ArtikelOrLagerPlatz))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override void Reset()
        {
            base.Reset();
            ArtikelOrLagerPlatz = string.Empty;
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Result handlers are attached only while the page is visible, so results that arrive
            // for a hidden page are not handled.
            LagerPlatzServiceRequest.OnSucceeded += LagerPlatz_OnSucceeded;
            LagerPlatzServiceRequest.OnThrewException += LagerPlatz_OnThrewException;
        }

        /// <inheritdoc />
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // A pending location request is cancelled before its handlers are removed, so no
            // result arrives for a page that has left.
            LagerPlatzServiceRequest.Cancel();

            LagerPlatzServiceRequest.OnSucceeded -= LagerPlatz_OnSucceeded;
            LagerPlatzServiceRequest.OnThrewException -= LagerPlatz_OnThrewException;
        }

        /// <inheritdoc />
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelOrLagerPlatz = input;
            // A scanned value is submitted at once. Execute skips the CanExecute check, so the
            // command runs without a separate confirmation step.
            SubmitArtikelOrLagerPlatzCommand.Execute(null, true);
        }

        /// <summary>
        /// Executed command which determines whether inventory location or article was entered and processes input.
        /// </summary>
        protected virtual void ExecuteSubmitArtikelOrLagerPlatzCommand()
        {
            // Scan-context input is fully handled by SubmitInputCommand, which may rewrite the
            // input through the callback. Location or article lookup then does not happen.
            bool inputIsScanContext = SubmitInputCommand(ArtikelOrLagerPlatz, s => ArtikelOrLagerPlatz = s);

            if (inputIsScanContext)
            {
                return;
            }
            // Derived pages that use the port check the input against the bin in the port instead
            // of querying the location service.
            if (ShouldUseAutoStore())
            {
                // The first attempt allows a state refresh, so stale port data does not cause an
                // immediate error.
                UseAutoStoreBin(updateStateOnError: true);
            }
            else
            {
                SubmitArtikelOrLagerPlatz();
            }
        }

        /// <summary>
        /// Submits the ArtikelOrLagerPlatz property as inventory location.
        /// </summary>
        protected virtual void SubmitArtikelOrLagerPlatz()
        {
            LagerPlatzServiceRequest.Name = ArtikelOrLagerPlatz;
            LagerPlatzServiceRequest.Refresh();
        }

        /// <summary>
        /// Determines whether the input is checked against the AutoStore bin in the connected port.
        /// </summary>
        protected virtual bool ShouldUseAutoStore() => false;

        /// <summary>
        /// Callback for successfully selecting an AutoStore bin in a connected port.
        /// </summary>
        /// <param name="bin"></param>
        protected virtual void AutoStoreBinSelected(AutoStoreBin bin)
        {

        }

        /// <summary>
        /// Determines the actual inventory location used in the connected port.
        /// </summary>
        protected void UseAutoStoreBin(bool updateStateOnError)
        {
            // Either the port state or its bin may be missing. Both count as "no bin in port".
            var currentBin = AutoStoreDomain.AutoStoreState.PortState?.Bin;
            var warenLagerPlatz = currentBin?.WarenLagerPlatz;

            if (currentBin == null || warenLagerPlatz == null)
            {
                // When refresh is allowed, the port state is reloaded and this method runs again
                // with refresh disabled, so at most one refresh happens per submission.
                if (updateStateOnError)
                {
                    UpdateAutoStoreState();
                    return;
                }

                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Autostore_Error_NoBinInPort"));

                return;
            }

            // The bin id is compared as text because the input is a string.
            var currentBinId = $"{currentBin.BinId}";

            // The input may be either the bin id or the location name. The comparison is exact and
            // case-sensitive.
            if (!ArtikelOrLagerPlatz.Equals(currentBinId) && !ArtikelOrLagerPlatz.Equals(warenLagerPlatz.Name))
            {
                if (updateStateOnError)
                {
                    UpdateAutoStoreState();
                    return;
                }

                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Autostore_Error_InputDoesNotMatchBin"));

                return;
            }

            AutoStoreBinSelected(currentBin);
        }

        private void UpdateAutoStoreState()
        {
            // Observers are removed before they are added, so repeated submissions do not register
            // the handlers twice.
            RemoveAutoStorePortStateObservers();
            AddAutoStorePortStateObservers();

            AutoStoreDomain.UpdateState();
        }

        private void AddAutoStorePortStateObservers()
        {
            AutoStoreDomain.GetPortStateServiceRequest.OnIsRefreshingChanged += UpdateAutoStorePortStateOnIsRefreshingChanged;
            AutoStoreDomain.GetPortStateServiceRequest.OnSucceeded += UpdateAutoStorePortStateOnFinished;
            AutoStoreDomain.GetPortStateServiceRequest.OnThrewException += UpdateAutoStorePortStateOnThrewException;
        }

        private void RemoveAutoStorePortStateObservers()
        {
            AutoStoreDomain.GetPortStateServiceRequest.OnIsRefreshingChanged -= UpdateAutoStorePortStateOnIsRefreshingChanged;
            AutoStoreDomain.GetPortStateServiceRequest.OnSucceeded -= UpdateAutoStorePortStateOnFinished;
            AutoStoreDomain.GetPortStateServiceRequest.OnThrewException -= UpdateAutoStorePortStateOnThrewException;
        }

        private void UpdateAutoStorePortStateOnThrewException(Exception exception)
        {
            // The observers are removed in both the success and the error path, so they live only
            // for one refresh.
            RemoveAutoStorePortStateObservers();
            ExceptionHandler.HandleException(exception);
        }

        private void UpdateAutoStorePortStateOnFinished()
        {
            RemoveAutoStorePortStateObservers();
            // Refresh is disabled here to avoid an endless refresh loop when the bin still does
            // not match.
            UseAutoStoreBin(false);
        }

        private void UpdateAutoStorePortStateOnIsRefreshingChanged(bool isRefreshing)
        {
            ProgressService.Update(isRefreshing, UpdateAutoStorePortStatusProgressDialogId);
        }

        /// <summary>
        /// Abstract LagerPlatz OnSucceeded callback.
        /// </summary>
        protected abstract void LagerPlatz_OnSucceeded();

        /// <summary>
        /// Abstract LagerPlatz OnThrwException callback.
        /// </summary>
        /// <param name="e">Thrown <see cref="Exception"/>.</param>
        protected abstract void LagerPlatz_OnThrewException(Exception e);
    }
}
