namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;

/// <summary>
/// Zero is LieferscheinAbfragenOptional, so an unset or default status means the delivery note or
/// parcel may be asked for but is not required.
/// </summary>
public enum LieferscheinEingabeStatus
{
    /// <summary>
    /// Abfrage des Lieferscheins bzw. Pakets ist sinnvoll und kann optional erfolgen.
    /// </summary>
    LieferscheinAbfragenOptional = 0,
    /// <summary>
    /// Es besteht kein Anlass den Lieferschein abzufragen.
    /// z.B. wenn die Ware keine Tracking-ID benötigt, da kein GLS-bezogener Tarif am Auftrag ermittelt werden kann.
    /// </summary>
    LieferscheinNichtAbfragen = 1,
    /// <summary>
    /// Der Lieferschein bzw. Paket muss erfasst werden.
    /// z.B. wenn die Mindestlänge einer GLS Tracking-ID größer 1 ist
    /// </summary>
    LieferscheinAbfragenPflicht = 2
}
