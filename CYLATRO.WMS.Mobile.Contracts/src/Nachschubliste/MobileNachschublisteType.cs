namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Nachschubliste;

/// <summary>
/// Values 3 to 5 are the priority variants of 0 to 2, in the same order. For example,
/// FehlbestandPrio = Fehlbestand + 3.
/// </summary>
public enum MobileNachschublisteType
{
    /// <summary>
    /// Fehlbestand fehlt
    /// </summary>
    Nachschub = 0,
    /// <summary>
    /// (System-) Fehlbestand wird dabei ignoriert
    /// </summary>
    NurFehlbestand = 1,
    /// <summary>
    /// (System-)Fehlbestand und Mindestbestand sind enthalten
    /// </summary>
    Fehlbestand = 2,
    /// <summary>
    /// Fehlbestand fehlt
    /// </summary>
    NachschubPrio = 3,
    /// <summary>
    /// (System-) Fehlbestand wird dabei ignoriert
    /// </summary>
    NurFehlbestandPrio = 4,
    /// <summary>
    /// (System-)Fehlbestand und Mindestbestand sind enthalten
    /// </summary>
    FehlbestandPrio = 5
}
