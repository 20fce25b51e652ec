namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

/// <summary>
/// The values are numbers stored with the box place; changing or reusing one would misread existing
/// data.
/// </summary>
public enum BoxPlatzInfo
{
    /// <summary>
    /// Noch nie benutzt mit Auftragszuordnung
    /// </summary>
    NoAuftrag = 0,
    /// <summary>
    /// Values run from 1 to 6; NoAuftrag (0) is the default of an unset field.
    /// </summary>
    Teillieferung = 1,
    Vorkommissionieren = 2,
    Sperre = 3,
    Prio = 4,
    NichtKomplett = 5,
    Druckfehler = 6,
}
