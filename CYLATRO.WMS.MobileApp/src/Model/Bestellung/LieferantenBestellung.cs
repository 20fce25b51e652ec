/*
 * Keyed supplier order record made of plain auto-properties for numbers, supplier, dates, comment
 * and flags. Unlike the user models, none of them goes through the Set helper.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung;

public class LieferantenBestellung : KeyObject
{
    public string BestellNr { get; set; }

    public string BezugsAuftragsNr { get; set; }

    public string Lieferant { get; set; }

    public DateTime Erstellt { get; set; }

    public DateTime Lieferdatum { get; set; }

    /// <summary>
    /// Numeric supplier key, kept beside the Lieferant text.
    /// </summary>
    public int LieferantenKey { get; set; }

/// <summary>
/// Gibt an ob es sich um eine externe Bestellung handelt
/// </summary>
    public bool IsExternalWarehouse { get; set; }

    public string Kommentar { get; set; }

    public string FremdbelegNr { get; set; }

    /// <summary>
    /// Nullable, so an order can carry no status at all.
    /// </summary>
    public LieferantenBestellungStatus? Status { get; set; }

    public bool IsUmlagerung { get; set; }
}
