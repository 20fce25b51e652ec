/*
 * Vibrates the device for 400 ms through the system vibrator service, using the VibrationEffect
 * API on Android 8.0 and later and the older call before that. A device without that service makes
 * every call a no-op.
 */
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using global::Android;
    using global::Android.Content;
    using global::Android.OS;
    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.Logging;

    public class VibrationService : IVibrationService
    {
        private readonly Vibrator _vibrator;

        public VibrationService(Context context)
        {
            _vibrator = (Vibrator)context.GetSystemService(Context.VibratorService);
        }

        public void Vibrate()
        {
            int miliseconds = 400;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                _vibrator?.Vibrate(VibrationEffect.CreateOneShot(miliseconds, VibrationEffect.DefaultAmplitude));
                return;
            }
            _vibrator?.Vibrate(miliseconds);
        }

        public bool IsVibrationSupported()
        {
            // Returns false when the vibrator service is unavailable.
            return _vibrator?.HasVibrator ?? false;
        }
    }
}
