/*
 * Uses the same two base requests as the Zustand variant, but typed to
 * ArtikelAufPlatzMitMhdChargen and keyed by PlatzId.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IGetAllArtikelAufWarenLagerPlatzServiceRequest :
    IFindArtikelByArtikelSpeicherServiceRequest<ArtikelAufPlatzMitMhdChargen>, IArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelAufPlatzMitMhdChargen>
{
    int PlatzId { get; set; }
}
