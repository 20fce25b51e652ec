using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

/// <summary>
/// Scroll renderer that adds nothing to the base.
/// </summary>
public class DefaultScrollViewRenderer : ScrollViewRenderer
{
    public DefaultScrollViewRenderer(Context context) : base(context)
    {

    }
}
