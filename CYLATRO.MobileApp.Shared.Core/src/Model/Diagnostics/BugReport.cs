namespace CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

/// <summary>
///     Modell für Bug Report
/// </summary>
public class BugReport
{
    /// <summary>
    ///     Vom Benutzer eingegebener Text
    /// </summary>
    public string? UserMessage { get; set; }

    /// <summary>
    ///     Nachricht der Ausnahme
    /// </summary>
    public string? ExceptionMessage { get; set; }

    /// <summary>
    ///     Stapelablaufverfolgung
    /// </summary>
    public string? StackTrace { get; set; }

    /// <summary>
    ///     Kontext, indem die Ausnahme auftritt
    /// </summary>
    public string? Context { get; set; }

    /// <summary>
    ///     Zusätzliche Informationen zur Diagnose, wie z. B. Log-Datei, welche an den Server übertragen werden sollen
    /// </summary>
    public Dictionary<string, string>? AdditionalInformation { get; set; }
}
