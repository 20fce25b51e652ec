/*
 * Observable data for one storage place: its key and name, the VerbliebenePlaetze count, and two
 * article lists, the counted ones and ErrorArtikel.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class SaveArtikelInventurDaten : ObservableObject
{
    public int VerbliebenePlaetze { get; set; }
    public string WarenLagerPlatzName { get; set; }
    public int WarenLagerPlatzKey { get; set; }
    public List<ArtikelInventur> GezaehlteArtikelAufPlatz { get; set; }
    public List<ArtikelInventur> ErrorArtikel { get; set; }
}
