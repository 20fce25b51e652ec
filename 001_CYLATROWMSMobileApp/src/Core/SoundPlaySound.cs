namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Sound kinds the app can play.
    /// </summary>
    public enum SoundPlaySound
    {
        Control,
        Ready,
        Error,
        Success
    }
}
