namespace CYLATRO.WMS.MobileApp.Model.Bestellung;

/// <summary>
/// The numeric values are spaced apart and must stay fixed, because they are exchanged with the
/// server as numbers.
/// </summary>
public enum LieferantenBestellungStatus
{
    /// <summary>
    /// Bestellung wurde noch nicht freigegeben oder wird von einem noch nicht freigegebenen Löschauftrag verwaltet.
    /// </summary>
    Offen = 0,

    /// <summary>
    /// Bestellung ist für den Abruf durch den Lieferanten über die API freigegeben. Der Zeitpunkt der letzten Übermittlung wird auf 0000-00-00 00:00:00 gesetzt.
    /// Freigabe ist Voraussetzung für eine Bestellübermittlung.
    /// </summary>
    Freigegeben = 5,

    /// <summary>
    /// Bestellung wird von einem Prozess verarbeitet. Bestellung ist für Veränderung gesperrt.
    /// </summary>
    InBearbeitung = 20,

    /// <summary>
    /// Bestellung wurde teilweise geliefert und ist nicht abgeschlossen.
    /// Zwischenstand, nicht im UI auswählbar.
    /// </summary>
    Teilgeliefert = 30,

    /// <summary>
    /// Bestellung ist überfällig.
    /// Wird gesetzt, wenn Liefertermin abgelaufen ist und nicht alle Lieferscheine eingelagert wurden.
    /// </summary>
    Ueberfaellig = 50,

    /// <summary>
    /// Anfrage zu Preisabweichung ist noch nicht abgeschlossen
    /// </summary>
    Preisanfrage = 100,

    /// <summary>
    /// Bestellung ist abgeschlossen (vollständig abgeschlossen, wenn nicht storniert; storniert wenn cStorno=Y)
    /// Endstatus, nicht im UI auswählbar.
    /// </summary>
    Abgeschlossen = 500,
}
