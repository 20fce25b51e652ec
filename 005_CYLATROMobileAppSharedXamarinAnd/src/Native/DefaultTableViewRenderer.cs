using Android.Content;
using Xamarin.Forms.Platform.Android;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

/// <summary>
/// Table renderer that adds nothing to the base.
/// </summary>
public class DefaultTableViewRenderer : TableViewRenderer
{
    public DefaultTableViewRenderer(Context context) : base(context)
    {

    }
}
