/*
 * Supplier order variant that also holds its article lines and its delivery notices as lists.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;

namespace CYLATRO.WMS.MobileApp.Model.Bestellung;

public class LieferantenBestellungForFake : LieferantenBestellung
{
    private List<ArtikelFromBestellung> _artikel;
    private List<LieferAvisForFake> _avise;

    public List<ArtikelFromBestellung> Artikel
    {
        // Created on first read, so the getter never returns null, even after null was assigned.
        get => _artikel ?? (_artikel = new List<ArtikelFromBestellung>());
        set => _artikel = value;
    }

    public List<LieferAvisForFake> Avise
    {
        // Same lazy creation as Artikel.
        get => _avise ?? (_avise = new List<LieferAvisForFake>());
        set => _avise = value;
    }
}
