/*
 * Backs a popup where the user writes a feedback message and then either sends it or shares it as
 * a file. Both actions first build a Feedback holding the message and a tracing context fetched
 * asynchronously. A continuation on the default scheduler then hands that Feedback on: sending
 * assigns it to the send request and refreshes it, and sharing serializes it to JSON text. The
 * send request's events are attached only between OnAppearing and OnDisappearing, and they drive
 * the send progress dialog, the success or solution display and the closing of the popup. Send and
 * Share are enabled only while the message contains non-whitespace text.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using Newtonsoft.Json;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class EnterFeedbackViewModel : PageViewModel, IPopupViewModel
    {
        /// <summary>
        /// Two ids tell apart the progress dialog for the send request and the one for the
        /// tracing-context fetch, since each Show is paired with a Dismiss of the same id.
        /// </summary>
        private const string SendProgressDialogId = nameof(EnterFeedbackViewModel) + ".Send";
        private const string GetContextProgressDialogId = nameof(EnterFeedbackViewModel) + ".GetContext";

        private readonly ISendFeedbackServiceRequest _sendFeedbackServiceRequest;
        private readonly ITracingContextProvider _tracingContextProvider;
        private readonly IShareService _shareService;
        private readonly IFeedbackHandler _feedbackHandler;

        private string _message;

        public EnterFeedbackViewModel(
            IPageViewModelParams parameters,
            ISendFeedbackServiceRequest sendFeedbackServiceRequest,
            ITracingContextProvider tracingContextProvider,
            IShareService shareService,
            IFeedbackHandler feedbackHandler)
            : base(parameters)
        {
            // Every dependency is required, so a missing one fails here at construction rather
            // than later when a command runs.
            _sendFeedbackServiceRequest = sendFeedbackServiceRequest ?? throw new ArgumentNullException(nameof(sendFeedbackServiceRequest));
            _tracingContextProvider = tracingContextProvider ?? throw new ArgumentNullException(nameof(tracingContextProvider));
            _shareService = shareService ?? throw new ArgumentNullException(nameof(shareService));
            _feedbackHandler = feedbackHandler ?? throw new ArgumentNullException(nameof(feedbackHandler));

            this.Title = LocalizationProvider.Localize("EnterFeedback_Title");
            this.Instruction = LocalizationProvider.Localize("EnterFeedback_Instruction");
            this.MessagePlaceholder = LocalizationProvider.Localize("EnterFeedback_Message_Placeholder");
            this.SendButtonText = LocalizationProvider.Localize("EnterFeedback_Send");
            this.ShareButtonText = LocalizationProvider.Localize("EnterFeedback_Share");
            this.CancelButtonTitle = LocalizationProvider.Localize("EnterFeedback_Cancel");
            this.OpenPrivacyNoticeButtonText = LocalizationProvider.Localize("EnterFeedback_OpenPrivacyNotice");
            this.AnonymousTitle = LocalizationProvider.Localize("Settings_Diagnostics_Anonymous_Title");
            this.AnonymousDescription = LocalizationProvider.Localize("Settings_Diagnostics_Anonymous_Description");

            // Send and Share take IsInputComplete as their can-execute check, which the Message
            // setter re-evaluates on each edit.
            this.SendCommand = this.CreateCommand(this.SendFeedback, this.IsSendButtonEnabled, nameof(this.SendCommand));
            this.ShareCommand = this.CreateCommand(this.ShareFeedback, this.IsShareButtonEnabled, nameof(this.ShareCommand));
            this.CancelCommand = this.CreateCommand(this.Cancel, nameof(this.CancelCommand));
            this.OpenPrivacyNoticeCommand = this.CreateCommand(this.OpenPrivacyNotice, nameof(this.OpenPrivacyNoticeCommand));
        }

        public string Instruction { get; }

        public string MessagePlaceholder { get; }

        public string SendButtonText { get; }

        public RelayCommand SendCommand { get; }

        public string ShareButtonText { get; }

        public RelayCommand ShareCommand { get; }

        public RelayCommand OpenPrivacyNoticeCommand { get; }

        public string OpenPrivacyNoticeButtonText { get; }

        public string CancelButtonTitle { get; }

        public RelayCommand CancelCommand { get; }

        public string AnonymousTitle { get; }

        public string AnonymousDescription { get; }

        public string Message
        {
            get => this._message;
            set
            {
                this.Set(ref this._message, value);
                // Without these notifications the buttons would keep the enabled state computed
                // when the commands were created, which is disabled because Message starts null.
                this.SendCommand.OnCanExecuteChanged();
                this.ShareCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// For example null, "" and "   " give false, while " ok " gives true.
        /// </summary>
        public bool IsInputComplete()
        {
            if (string.IsNullOrWhiteSpace(this.Message)) return false;

            return true;
        }

        public bool IsSendButtonEnabled() => this.IsInputComplete();

        public bool IsShareButtonEnabled() => this.IsInputComplete();


        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // These handlers must be removed one for one in OnDisappearing. Otherwise a closed
            // popup would keep reacting to the shared request and stay referenced by it.
            this._sendFeedbackServiceRequest.OnIsRefreshingChanged += this.SendFeedback_OnIsRefreshingChanged;
            this._sendFeedbackServiceRequest.OnSucceeded += this.SendFeedback_OnSucceeded;
            this._sendFeedbackServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            this._sendFeedbackServiceRequest.OnIsRefreshingChanged -= this.SendFeedback_OnIsRefreshingChanged;
            this._sendFeedbackServiceRequest.OnSucceeded -= this.SendFeedback_OnSucceeded;
            this._sendFeedbackServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
        }

        private void SendFeedback_OnSucceeded()
        {
            // When the result carries a solution, the handler shows it instead of the success
            // message. A null result or one without a solution falls through to the localized
            // success text, and the popup is closed in every case.
            var diagnosticsResult = this._sendFeedbackServiceRequest.Result;
            if (diagnosticsResult?.HasSolution == true)
            {
                _feedbackHandler.ShowSolution(diagnosticsResult);
            }
            else
            {
                string message = this.LocalizationProvider.Localize("EnterFeedback_Success");
                this.TextBroadcastService.Broadcast(TextBroadcastType.Success, message);
            }

            this.PopupNavigationService.ClosePopup();
        }

        private void SendFeedback_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                this.ProgressService.Show(SendProgressDialogId);
            }
            else
            {
                this.ProgressService.Dismiss(SendProgressDialogId);
            }
        }

        /// <summary>
        /// The continuation runs on TaskScheduler.Default, so Feedback is assigned and Refresh is
        /// called off the calling thread. The resulting task is passed to FireAndForget with the
        /// page's exception handler, so this method returns at once.
        /// </summary>
        private void SendFeedback()
        {
            var theTask = this.CreateFeedbackAsync().ContinueWith(
                t =>
                {
                    // Reading t.Result rethrows any fault of CreateFeedbackAsync inside the
                    // continuation.
                    this._sendFeedbackServiceRequest.Feedback = t.Result;
                    this._sendFeedbackServiceRequest.Refresh();
                },
                TaskScheduler.Default);

            theTask.FireAndForget(this.ExceptionHandler);
        }

        /// <summary>
        /// Works like SendFeedback, but the Feedback is not sent: the whole object, message and
        /// context, is serialized to JSON and given to the share service as text named "log.txt".
        /// </summary>
        private void ShareFeedback()
        {
            var theTask = this.CreateFeedbackAsync().ContinueWith(
                t =>
                {
                    string serializedFeedback = JsonConvert.SerializeObject(t.Result);
                    this._shareService.ShareTextAsFile(serializedFeedback, "log.txt");
                },
                TaskScheduler.Default);

            theTask.FireAndForget(this.ExceptionHandler);
        }

        /// <summary>
        /// The context progress dialog covers only the fetch. The finally block dismisses it
        /// whether the fetch succeeds or throws.
        /// </summary>
        private async Task<Feedback> CreateFeedbackAsync()
        {
            this.ProgressService.Show(GetContextProgressDialogId);

            var result = new Feedback
            {
                Message = this.Message
            };

            try
            {
                result.Context = await this._tracingContextProvider.GetTracingContextAsync();
            }
            catch (Exception ex)
            {
                // A failed context fetch does not stop the feedback: the exception's full text
                // becomes the Context, so the failure travels with the message.
                result.Context = ex.ToString();
            }
            finally
            {
                this.ProgressService.Dismiss(GetContextProgressDialogId);
            }

            return result;
        }

        private void Cancel()
        {
            this.PopupNavigationService.ClosePopup();
        }

        private void OpenPrivacyNotice()
        {
            this._shareService.OpenPrivacyNoticeUrl();
        }
    }
}
