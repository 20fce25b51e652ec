/*
 * Swaps one compound drawable of an EditText while keeping the other three, then re-applies all
 * four so each is drawn at its intrinsic bounds.
 */
using Android.Graphics.Drawables;
using Android.Widget;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

public static class EditTextExtensions
{
    //https://forums.xamarin.com/discussion/93140/adding-clickable-event-for-the-android-entry-s-drawableright
    public static void SetDrawable(this EditText editText, Drawable drawable, int position)
    {
        // position is used directly as an index into the left, top, right, bottom array, matching
        // the DrawablePosition values used below; a value outside 0 to 3 throws.
        Drawable[]? currentDrawables = ((TextView)editText).GetCompoundDrawables();

        if (currentDrawables![position] == drawable)
        {
            // Comparison is by reference, so the drawables are only re-applied when a different
            // instance is given.
            return; // Return if same drawable
        }

        currentDrawables[position] = drawable;

        ((TextView)editText).SetCompoundDrawablesWithIntrinsicBounds(currentDrawables[(int)DrawablePosition.Left],
                currentDrawables[(int)DrawablePosition.Top],
                currentDrawables[(int)DrawablePosition.Right],
                currentDrawables[(int)DrawablePosition.Bottom]);
    }
}
