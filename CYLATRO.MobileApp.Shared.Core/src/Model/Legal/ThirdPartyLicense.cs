namespace CYLATRO.MobileApp.Shared.Core.Model.Legal;

/// <summary>
///     Model für abgerufene Lizenzen von Drittanbietern
/// </summary>
public class ThirdPartyLicense
{
    /// <summary>
    ///     Paketname, der Lizenz
    /// </summary>
    public string? PackageName { get; set; }

    /// <summary>
    ///     Dateiname, der Lizenzdatei (LicenseInformation.json)
    /// </summary>
    public string? Filename { get; set; }

    /// <summary>
    ///     Projektname
    /// </summary>
    public string? Projects { get; set; }
}
