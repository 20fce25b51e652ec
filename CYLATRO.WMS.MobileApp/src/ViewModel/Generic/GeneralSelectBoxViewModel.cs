/*
 * Base for pages where a box ID is entered by hand or by Bluetooth scan to confirm the expected
 * box. SubmitBoxId compares the input, ignoring case, with the name from GetBoxPlatzName. A match
 * calls ConfirmBox. On a mismatch it broadcasts an error, unless the user option for direct box
 * swapping is set; then it looks up the entered box through the IFindBoxByName request. That
 * request reports back through events: success shows a swap confirmation that runs SwapBoxen,
 * NotFoundException broadcasts a not-found message, and other exceptions go to the general
 * handler. Handlers are attached on appearing; on disappearing the request is cancelled and the
 * handlers are removed.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using PageViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.PageViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public abstract class GeneralSelectBoxViewModel : AdditionalOptionsPage
    {
        /// <summary>
        /// One ID is used for both Show and Dismiss, so the dismiss closes the same progress dialog
        /// that was opened.
        /// </summary>
        protected const string ProgressDialogId =  "BoxenBestaetigungViewModel";

        /// <summary>
        /// One request instance serves every lookup. Its BoxName and BoxplatzKey are overwritten
        /// before each Refresh.
        /// </summary>
        private readonly IFindBoxByName _boxByNameServiceRequest;
        private string _boxId;
        private string _boxIdTitle;

        protected GeneralSelectBoxViewModel(IPageViewModelParams parameters, 
                                            IFindBoxByName boxByNameServiceRequest, 
                                            VorlagensetTyp[] druckVorlagensetTyp = null,
                                            WorkflowObjectId[] workflowObjectIds = null) : base(parameters, druckVorlagensetTyp, workflowObjectIds)
        {
            _boxByNameServiceRequest = boxByNameServiceRequest
                                       ?? throw new ArgumentNullException(nameof(boxByNameServiceRequest));
            
            // The command is enabled only while BoxId holds a non-whitespace character, and the
            // BoxId setter hands this command to HandleInput.
            SubmitBoxIdCommand    = CreateCommand(SubmitBoxId, IsSubmitBoxIdCommandButtonEnabled, $"{nameof(SubmitBoxIdCommand)}");
            DesiredFocusIdentifier = $"{nameof(BoxId)}";
        }

        public RelayCommand SubmitBoxIdCommand { get; }
        public string BoxId
        {
            get => _boxId;
            set => HandleInput(ref _boxId, value, SubmitBoxIdCommand, $"{nameof(BoxId)}");
        }

        public string BoxIdTitle
        {
            get => _boxIdTitle;
            protected set => Set(ref _boxIdTitle, value, $"{nameof(BoxIdTitle)}");
        }

        /// <summary>
        /// Gives subclasses the box found by the last lookup, for example inside SwapBoxen.
        /// </summary>
        protected BoxPlatz BoxByNameServiceRequestResult => _boxByNameServiceRequest.Result;

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            _boxByNameServiceRequest.OnSucceeded += BoxByNameServiceRequest_OnSucceeded;
            _boxByNameServiceRequest.OnThrewException += BoxByNameServiceRequest_OnThrewException;
            _boxByNameServiceRequest.OnIsRefreshingChanged += BoxByNameServiceRequest_OnIsRefreshingChanged;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            // After this the page gets no lookup events, so a result arriving later shows no alert
            // or error here.
            _boxByNameServiceRequest.Cancel();
            _boxByNameServiceRequest.OnSucceeded -= BoxByNameServiceRequest_OnSucceeded;
            _boxByNameServiceRequest.OnThrewException -= BoxByNameServiceRequest_OnThrewException;
            _boxByNameServiceRequest.OnIsRefreshingChanged -= BoxByNameServiceRequest_OnIsRefreshingChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // A scan replaces whatever was typed and submits it straight away through the same
            // path as a manual submit.
            BoxId = input;
            SubmitBoxIdCommand.ExecuteIfCan(null, true);
        }

        protected abstract string GetBoxPlatzName();
        /// <summary>
        /// The default of 0 is sent as BoxplatzKey with the lookup. Subclasses override it to name
        /// a target box place.
        /// </summary>
        protected virtual int GetZielBoxenPlatzKey()
        {
            return 0;
        }

        protected abstract void ConfirmBox();
        protected abstract void SwapBoxen();

        protected virtual void SubmitBoxId()
        {
            // When SubmitInputCommand returns true, the input counts as handled and no box check
            // runs.
            if (SubmitInputCommand(BoxId, s => BoxId = s))
            {
                return;
            }

            string boxPlatzName = GetBoxPlatzName();
            // A null expected name means there is no box to compare against, so the submission is
            // ignored.
            if (boxPlatzName == null)
            {
                return;
            }
            
            // For example, input "b-07" matches an expected name "B-07".
            if (EqualsBox(BoxId))
            {
                ConfirmBox();
            }
            else
            {
                // Without the direct-swap option, a mismatch ends here. Both values are logged
                // lowercased and with non-ASCII characters encoded.
                if (!UserStateViewModel.UserState.Options.IstPickenMobileBoxenDirektTauschen)
                {
                    Logger.Log($"BoxId '{BoxId.ToLower().EncodeNonAsciiCharacters()}' != '{boxPlatzName.ToLower().EncodeNonAsciiCharacters()}'");
                    BroadcastWrongBoxError();
                    return;
                }
           
                // BoxName and BoxplatzKey must be set before Refresh. The outcome arrives only
                // through the event handlers, never as a return value.
                _boxByNameServiceRequest.BoxName = BoxId;
                _boxByNameServiceRequest.BoxplatzKey = GetZielBoxenPlatzKey();
                _boxByNameServiceRequest.Refresh();
            }
        }
        
        protected virtual bool EqualsBox(string boxIdImput)
        {
            // GetBoxPlatzName is called again here, and both sides are lowercased before the
            // comparison.
            return boxIdImput.ToLower().Equals(GetBoxPlatzName().ToLower());
        }

        private bool IsSubmitBoxIdCommandButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(BoxId))
            {
                return false;
            }

            return true;
        }

        private void BroadcastWrongBoxError()
        {
            var text = LocalizationProvider.Localize("SelectBox_WrongBox_Message", BoxId);
            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
        }

        private void BroadcastBoxNotFoundError()
        {
            var text = LocalizationProvider.Localize("SelectBox_BoxNotFound_Message", BoxId);
            TextBroadcastService.Broadcast(TextBroadcastType.Error, text);
        }

        private void BoxByNameServiceRequest_OnSucceeded()
        {
            // The message names both the expected box and the box found by the lookup. Accepting
            // runs SwapBoxen, which can read the found box through BoxByNameServiceRequestResult.
            var message = LocalizationProvider.Localize("SelectBox_SwapBoxes_Message", GetBoxPlatzName(), _boxByNameServiceRequest.Result.BoxPlatzId);             
            AlertService.DisplayAlert(
                LocalizationProvider.Localize("SelectBox_SwapBoxes_Title"),
                message,
                LocalizationProvider.Localize("SelectBox_SwapBoxes_AcceptButton"),
                SwapBoxen,
                LocalizationProvider.Localize("SelectBox_SwapBoxes_CancelButton")
            );
        }

        private void BoxByNameServiceRequest_OnThrewException(Exception exception)
        {
            // The type check is exact, so a subclass of NotFoundException is not treated as not
            // found and goes to the general handler instead.
            if (exception.GetType() == typeof(NotFoundException))
            {
                BroadcastBoxNotFoundError();
                return;
            }

            ExceptionHandler.HandleException(exception);
        }
        
        private void BoxByNameServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            // Each refresh start shows the dialog and each refresh end dismisses it, so the dialog
            // stays up only while a lookup runs.
            if (isRefreshing)
            {
                ProgressService.Show(ProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        
    }
}
