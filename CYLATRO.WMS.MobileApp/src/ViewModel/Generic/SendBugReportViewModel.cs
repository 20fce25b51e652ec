using Newtonsoft.Json;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using TaskExtensions = CYLATRO.MobileApp.Shared.Core.Utils.TaskExtensions;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// Generic app independent view model for sending a bug report.
    /// </summary>
    /// <seealso cref="IPopupViewModel" />
    public class SendBugReportViewModel : PageViewModel, IPopupViewModel
    {
        /// <summary>
        /// The two ids keep the context-gathering dialog and the sending dialog apart, so
        /// dismissing one leaves the other in place.
        /// </summary>
        private const string SendProgressDialogId = nameof(SendBugReportViewModel) + ".Send";
        private const string GetContextProgressDialogId = nameof(SendBugReportViewModel) + ".GetContext";
        private readonly CrashInformation _crashInformation;
        private readonly IBugReportHandler _bugReportHandler;
        private readonly IShareService _shareService;
        private string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendBugReportViewModel"/> class.
        /// </summary>
        /// <param name="crashInformation">Crash information object.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="bugReportHandler">The bug report handler.</param>
        /// <param name="shareService">The share service.</param>
        /// <exception cref="System.ArgumentNullException">
        /// crashInformation
        /// or
        /// bugReportHandler
        /// or
        /// shareService.
        /// </exception>
        public SendBugReportViewModel(CrashInformation crashInformation, IPageViewModelParams parameters,
            IBugReportHandler bugReportHandler, IShareService shareService) : base(parameters)
        {
            // All three dependencies are required, because sending, sharing and the privacy notice
            // all use them.
            _crashInformation = crashInformation ?? throw new System.ArgumentNullException(nameof(crashInformation));
            _bugReportHandler = bugReportHandler ?? throw new System.ArgumentNullException(nameof(bugReportHandler));
            _shareService = shareService ?? throw new System.ArgumentNullException(nameof(shareService));

            Title = LocalizationProvider.Localize("SendBugReport_Title");
            Instruction = LocalizationProvider.Localize("SendBugReport_Instruction");
            MessagePlaceholder = LocalizationProvider.Localize("SendBugReport_Message_Placeholder");
            SendButtonText = LocalizationProvider.Localize("SendBugReport_Send");
            ShareButtonText = LocalizationProvider.Localize("SendBugReport_Share");
            CancelButtonTitle = LocalizationProvider.Localize("SendBugReport_Cancel");
            OpenPrivacyNoticeButtonText = LocalizationProvider.Localize("SendBugReport_OpenPrivacyNotice");
            AnonymousTitle = LocalizationProvider.Localize("Settings_Diagnostics_Anonymous_Title");
            AnonymousDescription = LocalizationProvider.Localize("Settings_Diagnostics_Anonymous_Description");

            SendCommand = CreateCommand(SendBugReport);
            ShareCommand = CreateCommand(ShareBugReport);
            CancelCommand = CreateCommand(Cancel);
            OpenPrivacyNoticeCommand = CreateCommand(OpenPrivacyNotice);
        }

        /// <summary>
        /// Gets the instruction displayed for the user.
        /// </summary>
        /// <value>
        /// The instruction.
        /// </value>
        public string Instruction { get; }

        /// <summary>
        /// Gets the message placeholder.
        /// </summary>
        /// <value>
        /// The message placeholder.
        /// </value>
        public string MessagePlaceholder { get; }

        /// <summary>
        /// Gets the send button text.
        /// </summary>
        /// <value>
        /// The send button text.
        /// </value>
        public string SendButtonText { get; }

        /// <summary>
        /// Gets the send command.
        /// </summary>
        /// <value>
        /// The send command.
        /// </value>
        public RelayCommand SendCommand { get; }
        
        /// <summary>
        /// Gets the share button text.
        /// </summary>
        /// <value>
        /// The share button text.
        /// </value>
        public string ShareButtonText { get; }

        /// <summary>
        /// Gets the share command.
        /// </summary>
        /// <value>
        /// The share command.
        /// </value>
        public RelayCommand ShareCommand { get; }

        /// <summary>
        /// Gets the OpenPrivacyNotice command.
        /// </summary>
        /// <value>
        /// The OpenPrivacyNotice command.
        /// </value>
        public RelayCommand OpenPrivacyNoticeCommand { get; }
        
        /// <summary>
        /// Gets the button text for opening the privacy notice.
        /// </summary>
        /// <value>
        /// The button text.
        /// </value>
        public string OpenPrivacyNoticeButtonText { get; }

        /// <summary>
        /// Gets the title of the cancel button.
        /// </summary>
        /// <value>
        /// The title of the cancel button.
        /// </value>
        public string CancelButtonTitle { get; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public RelayCommand CancelCommand { get; }

        /// <summary>
        /// Gets the title for the "anonymous" switch.
        /// </summary>
        public string AnonymousTitle { get; }

        /// <summary>
        /// Gets the description for the "anonymous" switch.
        /// </summary>
        public string AnonymousDescription { get; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message
        {
            get => _message;
            set => Set(ref _message, value);
        }

        /// <summary>
        /// Called when the view appears.
        /// </summary>
        /// <param name="isPushed">if set to <c>true</c> the view was pushed.</param>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            _bugReportHandler.SendBugReportServiceRequest.OnIsRefreshingChanged += SendBugReport_OnIsRefreshingChanged;
            _bugReportHandler.SendBugReportServiceRequest.OnSucceeded += SendBugReport_OnSucceeded;
            // The general exception handler is attached directly and removed the same way in
            // OnDisappearing, so the same delegate target must be used both times.
            _bugReportHandler.SendBugReportServiceRequest.OnThrewException += ExceptionHandler.HandleException;
        }

        /// <summary>
        /// Called when the view disappears.
        /// </summary>
        /// <param name="isPopped">if set to <c>true</c> the view was popped.</param>
        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            _bugReportHandler.SendBugReportServiceRequest.OnIsRefreshingChanged -=
                SendBugReport_OnIsRefreshingChanged;
            _bugReportHandler.SendBugReportServiceRequest.OnSucceeded -= SendBugReport_OnSucceeded;
            _bugReportHandler.SendBugReportServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        private void SendBugReport_OnSucceeded()
        {
            var diagnosticsResult = _bugReportHandler.SendBugReportServiceRequest.Result;
            // A diagnosis with a solution is shown to the user instead of the plain success
            // message.
            if (diagnosticsResult?.HasSolution == true)
            {
                _bugReportHandler.ShowSolution(diagnosticsResult);
            }
            else
            {
                var success = LocalizationProvider.Localize("SendBugReport_Success");
                TextBroadcastService.Broadcast(TextBroadcastType.Success, success);
            }

            // The popup closes on success in either case, but stays open after a failure.
            PopupNavigationService.ClosePopup();
        }

        private void SendBugReport_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(SendProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(SendProgressDialogId);
            }
        }

        private void SendBugReport()
        {
            // Gathering the crash context is asynchronous and has its own progress dialog,
            // separate from the sending dialog.
            ProgressService.Show(GetContextProgressDialogId);

            // The continuation runs on the default scheduler, not the UI thread. Errors from
            // creation or sending go to the exception handler through FireAndForget.
            _bugReportHandler.CreateBugReportAsync(_crashInformation, Message).ContinueWith(
                t =>
                {
                    // The dialog is dismissed before reading t.Result, which throws if the
                    // creation task failed.
                    ProgressService.Dismiss(GetContextProgressDialogId);
                    // Sending reports its progress and result through the request events attached
                    // in OnAppearing.
                    _bugReportHandler.SendBugReport(t.Result);
                }, TaskScheduler.Default).FireAndForget(ExceptionHandler);
        }

        private void ShareBugReport()
        {
            ProgressService.Show(GetContextProgressDialogId);

            _bugReportHandler.CreateBugReportAsync(_crashInformation, Message).ContinueWith(
                t =>
                {
                    ProgressService.Dismiss(GetContextProgressDialogId);
                    // The report is shared as JSON text in a file named log.txt. Nothing is sent
                    // to the server.
                    string bugReportAsJsonString = JsonConvert.SerializeObject(t.Result);
                    _shareService.ShareTextAsFile(bugReportAsJsonString, "log.txt");
                }, TaskScheduler.Default).FireAndForget(ExceptionHandler);
        }

        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }

        private void OpenPrivacyNotice()
        {
            _shareService.OpenPrivacyNoticeUrl();
        }
    }
}
