using System;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// Popup that counts down whole seconds and runs the confirmation action only if the countdown
    /// is not cancelled.
    /// </summary>
    public class CountDownMessageViewModel : PageViewModel, IPopupViewModel
    {
        private readonly CancellationTokenSource _cancellationToken;

        private string _text;

        public CountDownMessageViewModel(IPageViewModelParams parameters)
            : base(parameters)
        {
            _cancellationToken = new CancellationTokenSource();
        }

        /// <summary>Displays text which´contains the remaining seconds</summary>
        public string Text
        {
            get => _text;
            private set => Set(ref _text, value);
        }

        /// <summary>Defines text for the cancel command.</summary>
        public string ActionText { get; private set; }

        /// <summary>Defines command that represents the manual cancellation.</summary>
        public RelayCommand CancelCommand { get; private set; }

        private int Duration { get; set; }

        private string TextFormat { get; set; }

        private Action ConfirmationAction { get; set; }

        /// <summary>Initializes the timer display.</summary>
        /// <param name="textFormat">Text which is displayed inside countdown modal. You can specify {0} for injecting number of remaining seconds.</param>
        /// <param name="duration">Amount of ms. Remaining seconds = duration / 1000.</param>
        /// <param name="cancelText">Cancel button will only show a text if a <c>cancelText</c>was specified.</param>
        /// <param name="confirmationAction">This action is invoked after successful countdown. If you want to cancel countdown before it finishes, make sure this action is null or else it will be invoked.</param>
        public void InitializeViewModel(string textFormat, int duration, string cancelText = null, Action confirmationAction = null)
        {
            TextFormat = textFormat;
            Duration = duration;
            ActionText = cancelText;
            ConfirmationAction = confirmationAction;
            // The cancel command can only execute when a cancel text was given.
            CancelCommand = CreateCommand(Cancel, () => !string.IsNullOrEmpty(cancelText));
        }

        /// <inheritdoc />
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Runs without awaiting so the page can appear; errors go to the exception handler.
            StartCountDownAsync().FireAndForget(ExceptionHandler);
        }

        private async Task StartCountDownAsync()
        {
            // Integer division drops partial seconds: 2500 ms shows 2 and 1. Below 1000 ms the
            // loop is skipped and the popup closes at once.
            var firstSecond = Duration / 1000;
            for (var currentSecond = firstSecond; currentSecond > 0; currentSecond--)
            {
                Text = string.Format(TextFormat, currentSecond);
                // Cancelling makes this delay throw, so the code below the loop is not reached
                // after Cancel.
                await Task.Delay(1000, _cancellationToken.Token);
            }
            PopupNavigationService.ClosePopup();

            // The confirmation action runs only when the countdown was not cancelled.
            if (!_cancellationToken.IsCancellationRequested)
            {
                ConfirmationAction?.Invoke();
            }
        }

        private void Cancel()
        {
            _cancellationToken.Cancel();
            PopupNavigationService.ClosePopup();
        }
    }
}
