/*
 * Hides or shows the soft keyboard for the activity stored in
 * MainApplication.Instance.CurrentMainActivity, and does nothing when there is no such activity or
 * it is being torn down.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin.Android;
using System;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class KeyboardVisibilityChanger : IKeyboardVisibilityChanger
    {
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        public KeyboardVisibilityChanger(IMainThreadDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
        }

        public void HideSoftKeyboard(HideSoftInputFlags hideSoftInputFlags, View hideFrom = null)
        {
            var activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            // The hide runs through the dispatcher, so the focus lookup and the input method call
            // happen on the main thread even when the caller is on another thread.
            _mainThreadDispatcher.Invoke(() =>
            {
                try
                {
                    var view = hideFrom ?? activity.CurrentFocus;
                    // A zero handle means the view's Java peer is gone; together with the
                    // swallowed ObjectDisposedException, this covers views released between the
                    // activity check above and this queued action.
                    if (view == null || view.Handle == System.IntPtr.Zero)
                    {
                        return;
                    }

                    var imm = activity?.GetSystemService(Context.InputMethodService) as InputMethodManager;
                    imm?.HideSoftInputFromWindow(view.WindowToken, hideSoftInputFlags);
                }
                catch (ObjectDisposedException)
                {
                }
            });
        }

        public void HideKeyboard()
        {
            HideSoftKeyboard(HideSoftInputFlags.None);
        }

        public void ShowKeyboard()
        {
            var activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            var currentFocus = activity.CurrentFocus;
            if (currentFocus == null)
            {
                return;
            }

            var imm = activity?.GetSystemService(Context.InputMethodService) as InputMethodManager;
            // Unlike hiding, showing is not routed through the dispatcher and needs a focused
            // view; without one, nothing is shown.
            imm?.ShowSoftInput(currentFocus, ShowFlags.Forced);
        }
    }
}
