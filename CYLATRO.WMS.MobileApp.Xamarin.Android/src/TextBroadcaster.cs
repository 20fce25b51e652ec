/*
 * Shows a custom toast for a message on the current main activity, styled by message type.
 * BroadcastText takes colors from the Xamarin.Forms application resources and picks an icon,
 * inflates the ToastTextBroadcaster layout, fills in the text and icon, and shows it. Nothing is
 * shown when there is no live activity or the text or image view is missing from the layout. On
 * Android 7.1 the toast view's context is replaced through reflection before it is shown.
 */
using System;
using AndroidX.VectorDrawable.Graphics.Drawable;
using Java.Lang.Reflect;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Graphics;
    using global::Android.Graphics.Drawables;
    using global::Android.OS;
    using global::Android.Views;
    using global::Android.Widget;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Platform.Android;

    public class TextBroadcaster : ITextBroadcaster
    {
        private const int ToastDurationMilliseconds = 5000;

        private global::Android.Graphics.Color GetXamarinResourceColor(string key)
        {
            // A missing key, or a value that is not a Forms Color, makes this throw.
            return ((global::Xamarin.Forms.Color)global::Xamarin.Forms.Application.Current.Resources[key]).ToAndroid();
        }

        private GradientDrawable GetBackground(string keyBackground, string keyBorder)
        {
            return GetBackground(GetXamarinResourceColor(keyBackground), GetXamarinResourceColor(keyBorder));
        }

        /// <summary>
        /// Builds a rectangle with 4 pixel corners, filled with the background color and edged with
        /// a 1 pixel border.
        /// </summary>
        private GradientDrawable GetBackground(global::Android.Graphics.Color background, global::Android.Graphics.Color border)
        {
            var result = new GradientDrawable();
            result.SetShape(ShapeType.Rectangle);
            result.SetCornerRadius(4);
            result.SetColor(background);
            result.SetStroke(1, border);

            return result;
        }

        private Drawable GetIcon(int id)
        {
            // Returns null when the activity is gone, which BroadcastText treats as having no
            // icon.
            if (!(MainApplication.Instance.CurrentMainActivity is { } activity) ||
                activity.IsDestroyed ||
                activity.IsFinishing)
            {
                return null;
            }

            // Loads the vector drawable through the compat library, with no theme.
            return VectorDrawableCompat.Create(activity.Resources, id, null);
        }

        private void AddSafeContextForToast(Toast toast, Context context)
        {
            // Only API 25 (Android 7.1) is patched; on every other version this returns at once.
            if (Build.VERSION.SdkInt != BuildVersionCodes.NMr1)
            {
                return;
            }

            try
            {
                // Looks up the private mContext field on the base Android View class and sets it
                // on the toast's view, so that view holds a SafeToastContext built from the
                // activity. Reflection failures are logged, and the toast is still shown.
                var field = Java.Lang.Class.FromType(typeof(global::Android.Views.View)).GetDeclaredField("mContext");
                field.Accessible = true;
                field.Set(toast.View, new SafeToastContext(context));
            }
            catch (System.Exception ex)
            {
                CYLATRO.MobileApp.Shared.Xamarin.ServiceProvider.Instance.GetInstanceOrNull<ILogger>()?.Log(ex, this.GetType().Name + "." + nameof(this.BroadcastText) + " SafeToastContext");
            }
        }

        public void BroadcastText(TextBroadcastType type, string text)
        {
            // Broadcasting is skipped entirely when the main activity is missing, destroyed or
            // finishing.
            if (!(MainApplication.Instance.CurrentMainActivity is { } activity) ||
                activity.IsDestroyed ||
                activity.IsFinishing)
            {
                return;
            }

            Drawable background = null;
            // White text applies only to the default case; each known type overrides it from
            // resources.
            var foreground = global::Android.Graphics.Color.White;
            Drawable icon = null;

            switch (type)
            {
                case TextBroadcastType.Error:
                    background = GetBackground("ToastErrorBackgroundColor", "ToastErrorBorderColor");
                    foreground = GetXamarinResourceColor("ToastErrorForegroundColor");
                    icon = GetIcon(Resource.Drawable.ic_alert_circle_outline);
                    break;
                case TextBroadcastType.Success:
                    background = GetBackground("ToastSuccessBackgroundColor", "ToastSuccessBorderColor");
                    foreground = GetXamarinResourceColor("ToastSuccessForegroundColor");
                    icon = GetIcon(Resource.Drawable.ic_success_ok);
                    break;
                case TextBroadcastType.Info:
                    background = GetBackground("ToastInfoBackgroundColor", "ToastInfoBorderColor");
                    foreground = GetXamarinResourceColor("ToastInfoForegroundColor");
                    icon = GetIcon(Resource.Drawable.ic_information_circle_outline);
                    break;
                // Unknown types get a gray box with a dark gray border and no icon.
                default:
                    background = GetBackground(global::Android.Graphics.Color.Gray, global::Android.Graphics.Color.DarkGray);
                    break;
            }

            // The layout is inflated without a parent, because it becomes the toast's own view.
            if (!(activity.LayoutInflater.Inflate(Resource.Layout.ToastTextBroadcaster, null) is { } layout))
            {
                return;
            }

            layout.FindViewById(Resource.Id.toast_root).SetBackground(background);

            if (!(layout.FindViewById<TextView>(Resource.Id.internalTextView) is { } textView))
            {
                return;
            }

            textView.SetTextColor(foreground);
            textView.SetText(text, TextView.BufferType.Normal);

            // A layout without the image view shows no toast, even though the text has already
            // been set.
            if (!(layout.FindViewById<ImageView>(Resource.Id.internalImageView) is { } imageView))
            {
                return;
            }

            imageView.SetImageDrawable(icon);
            // Gone, not Invisible, so a missing icon takes up no space.
            imageView.Visibility = icon != null ? ViewStates.Visible : ViewStates.Gone;

            var toast = new Toast(activity)
            {
                View = layout,
                Duration = (ToastLength)ToastDurationMilliseconds,
            };

            // Must run after View is assigned, because it patches toast.View.
            AddSafeContextForToast(toast, activity);

            toast.Show();
        }
    }
}
