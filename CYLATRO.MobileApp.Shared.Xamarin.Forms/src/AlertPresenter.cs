/*
 * Wraps the main page's alerts so that callers pass actions instead of awaiting the result;
 * IsDisplayingAlert is true only while an alert is being awaited.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.MobileApp.Shared.Xamarin
{
    /// <summary>
    /// Shows alerts on the application's root page and runs the action of the button pressed.
    /// </summary>
    public class AlertPresenter : IAlertPresenter
    {
        private readonly IFormsApplication _application;

        public AlertPresenter(IFormsApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
        }

        /// <summary>
        /// Set before the alert is awaited and reset in finally, so it returns to false even when
        /// the display throws.
        /// </summary>
        public bool IsDisplayingAlert { get; private set; }

        public async Task DisplayAlertAsync(string title, string message, string cancel, Action cancelAction)
        {
            IsDisplayingAlert = true;
            try
            {
                await _application.MainPage.DisplayAlert(title, message, cancel);
            }
            finally
            {
                IsDisplayingAlert = false;
            }

            // The action runs after the flag is cleared; if the display threw, the action does not
            // run.
            cancelAction?.Invoke();
        }

        public async Task DisplayAlertAsync(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction)
        {
            bool accepted;

            IsDisplayingAlert = true;
            try
            {
                accepted = await _application.MainPage.DisplayAlert(title, message, accept, cancel);
            }
            finally
            {
                IsDisplayingAlert = false;
            }

            // Only a true result, from the accept button, runs acceptAction; any other result runs
            // cancelAction.
            if (accepted)
            {
                acceptAction?.Invoke();
            }
            else
            {
                cancelAction?.Invoke();
            }
        }
    }
}
