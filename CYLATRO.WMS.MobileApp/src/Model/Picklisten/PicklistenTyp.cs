namespace CYLATRO.WMS.MobileApp.Model.Picklisten;

/// <summary>
/// Negative values mark pick lists made from goods receipt rather than from a template or order; 0
/// and 1 are the regular kinds.
/// </summary>
public enum PicklistenTyp
{
    /// <summary>
    /// Pickliste die von Warawi angelegt, meist aus einer BWA
    /// </summary>
    WawiPickliste = 0,

    /// <summary>
    /// Von einer PL Vorlage erzeugte Pickliste
    /// </summary>
    PicklisteAusVorlage = 1,

    /// <summary>
    /// Für dieses Lager kommissionierte Lagerware aus dem Wareneingang
    /// </summary>
    WaAusWe = -1,

    /// <summary>
    /// Direkt in (Nachschub-)Boxen gelegte Artikel ohne Bestellung ( =Sonderboxen)
    /// </summary>
    BoxAusWe = -2,
}
