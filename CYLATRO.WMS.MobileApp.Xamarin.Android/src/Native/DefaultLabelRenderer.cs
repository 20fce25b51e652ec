/*
 * Renders DefaultLabel elements with the stock Android label renderer and changes only how the
 * native TextView is created. On Android 6.0 (BuildVersionCodes.M) and later it turns on normal
 * hyphenation, so long words can break across lines.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CYLATRO.WMS.MobileApp.Xamarin.CustomControls.DefaultLabel), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.DefaultLabelRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    public class DefaultLabelRenderer : LabelRenderer
    {
        public DefaultLabelRenderer(Context context) : base(context)
        {
        }

        protected override TextView CreateNativeControl()
        {
            var nativeControl = base.CreateNativeControl();
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                nativeControl.HyphenationFrequency = global::Android.Text.HyphenationFrequency.Normal;
            return nativeControl;
        }
    }
}
