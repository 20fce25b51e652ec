/*
 * Works out whether a touch-down on a text field lands on its left or right compound drawable. The
 * public method filters the event and converts the touch to coordinates measured from the padded
 * edge. It then asks the private overload whether a square around that point overlaps the
 * drawable's bounds. A hit marks the event handled and returns that drawable's position, otherwise
 * it returns -1.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

public static class TextViewExtensions
{
    //https://forums.xamarin.com/discussion/93140/adding-clickable-event-for-the-android-entry-s-drawableright
    public static int TouchHitsDrawable(this TextView entry, object? sender, View.TouchEventArgs? e, View? control)
    {
        // The event starts unhandled so every early return leaves it to normal processing; it
        // becomes true only on a hit.
        e!.Handled = false;

        if (e.Event is null)
        {
            return -1;
        }

        if (e.Event.Action != MotionEventActions.Down)
        {
            return -1;
        }

        if (control is null)
        {
            return -1;
        }

        if (sender is not View view)
        {
            return -1;
        }

        // The half-size of the hit square is 20 times the screen density, e.g. 60 pixels at
        // density 3. Because * binds before ??, an unreadable density gives a radius of 1, not 20.
        float extraArea = 20 * control.Context?.Resources?.DisplayMetrics?.Density ?? 1; //Pixel to do, because the hit area need some space around the eye icon, but not hide all the text in the entry
        float eventY = e.Event.GetY() - view.PaddingTop;
        float eventXLeft = e.Event.GetX() - view.PaddingLeft;

        if (entry.TouchHitsDrawable(eventXLeft, eventY, extraArea, (int)DrawablePosition.Left))
        {
            e.Handled = true;
            return (int)DrawablePosition.Left;
        }

        // The right-hand x is the distance from the right padded edge inward, e.g. width 400,
        // touch at 380 and right padding 10 give 10, so the same bounds test serves both sides.
        float eventXRight = view.Width - e.Event.GetX() - view.PaddingRight;

        if (entry.TouchHitsDrawable(eventXRight, eventY, extraArea, (int)DrawablePosition.Right))
        {
            e.Handled = true;
            return (int)DrawablePosition.Right;
        }

        return -1;
    }

    private static bool TouchHitsDrawable(this TextView entry, float x, float y, float radius, int position)
    {
        if (entry is null)
        {
            return false;
        }

        //https://stackoverflow.com/questions/50250508/detect-clicked-touched-on-compound-drawable-of-an-edittext
        Rect clickableArea = new((int)(x - radius), (int)(y - radius), (int)(x + radius), (int)(y + radius));

        Drawable? drawable = entry.GetCompoundDrawables()?[position];

        // No drawable at that position, or no bounds, counts as a miss.
        if (drawable == null || drawable.Bounds == null || !drawable.Bounds.Intersect(clickableArea))
        {
            return false;
        }

        return true;
    }

}
