namespace CYLATRO.MobileApp.Shared.Core
{
    /// <summary>
    /// Severity of a broadcast text message.
    /// </summary>
    public enum TextBroadcastType
    {
        Info,
        Success,
        Error,

        // Further names the callers use; each stands for one of the three severities above, so
        // sound, vibration and toast colour follow that severity.
        INFO = Info,
        Information = Info,
        Normal = Info,
        Hint = Info,
        Status = Info,
        Progress = Info,
        Details = Info,
        Distribute = Info,
        Speech = Info,
        Scan = Info,
        SUCCESS = Success,
        SuccessMessage = Success,
        Positive = Success,
        Confirm = Success,
        OperationFinished = Success,
        SpeechAndSound = Success,
        Server = Success,
        ERROR = Error,
        ErrorMessage = Error,
        SCAN_ERROR = Error,
        AudioError = Error,
        ExceptionDuringOperation = Error,
        Alert = Error,
        Negative = Error,
        Warning = Error,
        Warn = Error,
        LongAndShort = Error
    }
}
