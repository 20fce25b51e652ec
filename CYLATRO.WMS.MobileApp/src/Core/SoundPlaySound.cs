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
        Success,

        // Further names used by the controls and by the platform's sound table; each stands for
        // one of the four sounds above.
        Click = Control,
        Select = Control,
        Send = Control,
        Neutral = Control,
        Notification = Ready,
        Negative = Error,
        Positive = Success
    }
}
