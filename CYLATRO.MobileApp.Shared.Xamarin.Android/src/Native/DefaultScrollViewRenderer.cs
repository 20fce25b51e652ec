/*
 * Registers a renderer for all Xamarin.Forms ScrollView controls that behaves exactly like the
 * stock ScrollViewRenderer.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ScrollView), typeof(CYLATRO.MobileApp.Shared.Xamarin.Android.Native.DefaultScrollViewRenderer))]
namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

public class DefaultScrollViewRenderer : ScrollViewRenderer
{
    public DefaultScrollViewRenderer(Context context) : base(context)
    {

    }
}
