namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

/// <summary>
/// The steps of 10 leave room for intermediate states, the way 25 sits between 20 and 30.
/// </summary>
public enum BoxPlatzStatus
{
    /// <summary>
    /// kein Auftrag vorhanden zum Beispiel frisch geleert
    /// </summary>
    Leer = 10,

    /// <summary>
    /// es wurde ein Auftrag vollständig zugeordnet
    /// </summary>
    BestellungZugewiesen = 20,

    /// <summary>
    ///  nicht vollständig zugeordnet
    /// </summary>
    BestellungNichtKomplett = 25,

    /// <summary>
    /// der Versandlabel wurde gedruckt
    /// </summary>
    Gedruckt = 30,
}
