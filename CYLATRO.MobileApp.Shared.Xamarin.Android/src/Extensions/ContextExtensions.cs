/*
 * Registers a broadcast receiver across Android versions: on API 34 and above it passes an
 * explicit exported or not-exported flag, and below that it uses the flagless overload, where the
 * exported argument is ignored.
 */
using Android.Content;
using Android.OS;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;

public static class ContextExtensions
{
    public static Intent? RegisterReceiverCompat(this Context context,
       BroadcastReceiver receiver,
       IntentFilter filter,
       bool exported)
    {
        if ((int)Build.VERSION.SdkInt >= 34)
        {
            ReceiverFlags flags = exported ?
                ReceiverFlags.Exported :
                ReceiverFlags.NotExported;

            return context.RegisterReceiver(receiver, filter, flags);

        }
        else
        {
            return context.RegisterReceiver(receiver, filter);
        }
    }
}
