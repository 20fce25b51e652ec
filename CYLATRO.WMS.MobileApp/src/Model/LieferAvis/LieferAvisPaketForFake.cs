/*
 * Package variant with a TrackingId and an article list; the getter replaces a null list with a
 * new empty one.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.LieferAvis;

public class LieferAvisPaketForFake : LieferAvisPaket
{
    private List<ArtikelFromBestellung> _artikel;
    public string TrackingId { get; set; }

    public List<ArtikelFromBestellung> Artikel
    {
        get => _artikel ?? (_artikel = new List<ArtikelFromBestellung>());
        set => _artikel = value;
    }
}
