/*
 * Shows and hides an AndHUD progress overlay over the current main activity. Both calls return
 * quietly when there is no live activity, and any exception from AndHUD is swallowed, so showing
 * or dismissing progress never throws to the caller.
 */
using System;
using AndroidHUD;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin.Android;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class ProgressPresenter : IProgressPresenter
    {
        public void Show(string identifier, string text = null, string cancel = null, Action cancelAction = null)
        {
            var activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            try
            {
                AndHUD.Shared.Show(activity, text, -1, MaskType.Black, null, null, true, cancelAction, null, null);
            }
            catch (Exception)
            {
            }
        }

        public void Dismiss(string identifier)
        {
            var activity = MainApplication.Instance.CurrentMainActivity;
            if (activity == null || activity.IsDestroyed || activity.IsFinishing)
            {
                return;
            }

            try
            {
                AndHUD.Shared.Dismiss(activity);
            }
            catch (Exception)
            {
            }
        }
    }
}
