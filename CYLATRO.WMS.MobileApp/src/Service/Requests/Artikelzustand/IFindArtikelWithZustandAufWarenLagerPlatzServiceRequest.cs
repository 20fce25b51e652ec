/*
 * Combines the article search request and the place-with-MHD/charge list request, both typed to
 * ArtikelWithZustandAufWarenLagerPlatzItem. It adds the storage place id to restrict the search.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand;

public interface IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest :
    IFindArtikelByArtikelSpeicherServiceRequest<ArtikelWithZustandAufWarenLagerPlatzItem>,
    IArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelWithZustandAufWarenLagerPlatzItem>
{
    int WarenLagerPlatzId { get; set; }
}
