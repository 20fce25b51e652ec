namespace CYLATRO.MobileApp.Shared.Core
{
    /// <summary>
    /// Severity of a broadcast text message.
    /// </summary>
    public enum TextBroadcastType
    {
        Info,
        Success,
        Error
    }
}
