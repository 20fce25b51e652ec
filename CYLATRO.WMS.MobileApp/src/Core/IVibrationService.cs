/*
 * Triggers a vibration and reports whether vibration is supported.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IVibrationService
    {
        void Vibrate();
        bool IsVibrationSupported();
    }
}
