namespace CYLATRO.WMS.MobileApp.Model.Drucken;

/// <summary>
/// The values mix hex and decimal and are not sequential; they must match the server's template set
/// codes exactly.
/// </summary>
public enum VorlagensetTyp
{
    None = 0,

    // Artikeletiketten für angenommenes Gut
    ArtikelEtikett = 0x0c,

    /// <summary>
    /// Lagerplatzetiketten für den Druck von Lagerplatzetiketten
    /// </summary>
    LagerplatzEtikett = 0x13,

    // Boxen etiketten für angenommenes Gut
    Boxenetiketten = 190,

    // Versandlabel für den Druck von Versandlabel
    Versandetikett = 0x0d,
}
