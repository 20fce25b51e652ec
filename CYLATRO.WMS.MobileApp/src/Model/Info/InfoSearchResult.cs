/*
 * Groups three kinds of search hits (articles with condition, storage places and box slots) in
 * separate lists, each of which stays null unless assigned.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Info;

public class InfoSearchResult
{
    public List<ArtikelWithZustand> Artikel { get; set; }
    public List<WarenLagerPlatz.WarenLagerPlatz> LagerPlaetze { get; set; }
    public List<BoxPlatzSearchResult> BoxPlaetze { get; set; }
}
