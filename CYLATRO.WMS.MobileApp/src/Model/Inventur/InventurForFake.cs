/*
 * Inventory variant that owns a list of storage places and a log list, both created in the
 * constructor.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class InventurForFake : Inventur
{
    private readonly List<WarenLagerPlatzForFake> _warenLagerPlaetze;
    private readonly List<ArtikelAufWarenLagerPlatzItemForFake> _log;

    public InventurForFake()
    {
        _warenLagerPlaetze = new List<WarenLagerPlatzForFake>();
        _log = new List<ArtikelAufWarenLagerPlatzItemForFake>();
    }

    /// <summary>
    /// Getter-only over a readonly field, so the list instance never changes, though callers can
    /// still add and remove items.
    /// </summary>
    public List<WarenLagerPlatzForFake> Plaetze => _warenLagerPlaetze;

    public List<ArtikelAufWarenLagerPlatzItemForFake> Log => _log;
}
