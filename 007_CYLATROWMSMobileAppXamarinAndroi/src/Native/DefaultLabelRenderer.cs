using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultLabelRenderer : LabelRenderer
    {
        public DefaultLabelRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// On API 23 and above labels hyphenate at normal frequency; older levels keep the platform
        /// default.
        /// </summary>
        protected override TextView CreateNativeControl()
        {
            var nativeControl = base.CreateNativeControl();
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                nativeControl.HyphenationFrequency = global::Android.Text.HyphenationFrequency.Normal;
            return nativeControl;
        }
    }
}
