namespace CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

/// <summary>
///     Modell für Crash Report
/// </summary>
public class CrashInformation
{
    /// <summary>
    ///     Stapelablaufverfolgung des Absturzes
    /// </summary>
    public string? StackTrace { get; set; }

    /// <summary>
    ///     Zusätzliche Informationen zur Diagnose, wie z. B. Log-Datei
    /// </summary>
    public Dictionary<string, string>? AdditionalInformation { get; set; }
}
