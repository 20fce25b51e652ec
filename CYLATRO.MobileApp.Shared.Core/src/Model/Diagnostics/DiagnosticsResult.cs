namespace CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

/// <summary>
///     Ergebnis nach dem Senden eines diagnosebezogenen Daten
/// </summary>
public class DiagnosticsResult
{
    /// <summary>
    ///     Falls ein Hinweiß zur Lösung existiert
    /// </summary>
    public bool HasSolution { get; set; }

    /// <summary>
    ///     Gibt an, ob ein Server-Update existiert
    /// </summary>
    public bool ServerUpdateAvailable { get; set; }

    /// <summary>
    ///     Gibt an, ob ein Server mit der Bugfix-Version existiert
    /// </summary>
    public bool ServerUpdateWithBugFixAvailable { get; set; }

    /// <summary>
    ///     Nachricht nach dem Übertragen der Diagnosedaten
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    ///     Gibt an, an wen die Diagnosedaten gesendet wurden
    /// </summary>
    public string? Support { get; set; }

    /// <summary>
    ///     Url
    /// </summary>
    public string? Url { get; set; }
}
