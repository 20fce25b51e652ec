/*
 * Keyed inventory model. Only VerbliebeneElemente goes through the inherited Set helper; the other
 * properties are plain auto-properties.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class Inventur : KeyObject
{
    private int _verbliebeneElemente;

    public DateTime AngelegtAm { get; set; }
    public string Kommentar { get; set; }
    public InventurStatus Status { get; set; }
    public bool IsCreatedMobile { get; set; }

    public int VerbliebeneElemente
    {
        get => _verbliebeneElemente;
        set => Set(ref _verbliebeneElemente, value);
    }
}
