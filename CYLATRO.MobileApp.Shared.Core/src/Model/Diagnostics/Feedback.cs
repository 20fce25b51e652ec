namespace CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;

/// <summary>
///     Model für Feedback Report
/// </summary>
public class Feedback
{
    /// <summary>
    ///     Vom Benutzer eingegebener Text
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    ///     In welchem Kontext passiert das Feedback
    /// </summary>
    public string? Context { get; set; }
}
