/*
 * Reads a parcelable extra from an Intent as TExtra, using the typed overload on API 33 and above
 * and the untyped one with a cast below it; a missing extra, a wrong type or any exception all
 * yield null.
 */
using Android.Content;
using Android.OS;
using Java.Lang;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

public static class IntentExtensions
{
    public static TExtra? GetParcelableExtraCompat<TExtra>(this Intent intent, string name)
        where TExtra : class, IParcelable
    {
        try
        {
            if (!intent.HasExtra(name))
            {
                return null;
            }

            if ((int)Build.VERSION.SdkInt >= 33)
            {
                return intent.GetParcelableExtra(name, Class.FromType(typeof(TExtra))) as TExtra;

            }
            else
            {
                return intent.GetParcelableExtra(name) as TExtra;
            }
        }
        catch (Exception)
        {
            return null;
        }
    }
}
