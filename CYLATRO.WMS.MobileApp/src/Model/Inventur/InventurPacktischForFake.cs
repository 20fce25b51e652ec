/*
 * Adds an article list to the fake inventory; the base constructor runs first, so Plaetze and Log
 * exist too.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class InventurPacktischForFake : InventurForFake
{
    private List<ArtikelForFake> _artikel;

    public InventurPacktischForFake()
    {
        _artikel = new List<ArtikelForFake>();
    }

    public List<ArtikelForFake> Artikel => _artikel;
}
