/*
 * Message codes as integer constants, plus two string keys, grouped in one static class so callers
 * compare against shared names instead of literal values.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    public static class BluetoothConstants
    {
        public const int MessageStateChange = 1;
        public const int MessageRead = 2;
        public const int MessageWrite = 3;
        public const int MessageDeviceName = 4;
        public const int MessageToast = 5;
        public const int MessageDisplay = 6;
        public const int MessageSend = 7;
        public const int MessageSetting = 255;
        public const int MessageExit = 0;

        public const string DeviceName = "device_name";
        public const string Toast = "toast";
    }
}
