/*
 * Counting data for one storage place: key, name, target quantity and the counted articles.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class LagerPlatzInventurDaten
{
    public int WarenLagerPlatzKey { get; set; }

    public string WarenLagerPlatzName { get; set; }

    public decimal SollMengeAufPlatz { get; set; }

    public List<ArtikelInventur> GezaehlteArtikelAufPlatz { get; set; }

    /// <summary>
    /// Compares the key and the list reference only, so equal counts held in separate lists differ,
    /// and name and SollMengeAufPlatz are ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is LagerPlatzInventurDaten item 
               && item.WarenLagerPlatzKey == WarenLagerPlatzKey 
               && item.GezaehlteArtikelAufPlatz == GezaehlteArtikelAufPlatz;
    }
}
