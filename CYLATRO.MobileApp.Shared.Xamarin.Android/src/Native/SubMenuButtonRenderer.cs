/*
 * Renders SubMenuButton controls and opens their menu as soon as a finger touches down, after the
 * base renderer has handled the touch; the base result is returned unchanged.
 */
using Android.Content;
using Android.Views;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SubMenuButton), typeof(CYLATRO.MobileApp.Shared.Xamarin.Android.Native.SubMenuButtonRenderer))]
namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native;

public class SubMenuButtonRenderer : ViewRenderer
{
    public SubMenuButtonRenderer(Context context) : base(context)
    {

    }

    public override bool OnTouchEvent(MotionEvent? e)
    {
        bool result = base.OnTouchEvent(e);

        // Only Down triggers, so a tap opens the menu once rather than again on move or release.
        if (e!.Action == MotionEventActions.Down)
        {
            (Element as SubMenuButton)?.OpenMenu();
        }

        return result;
    }
}
