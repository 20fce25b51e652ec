/*
 * Generic base for list requests whose group items are ArtikelAufPlatzMitMhdChargen or a subtype
 * of it, with ArtikelAufPlatzMitMhdChargen also as the child type, so paging and the merging of
 * groups split across pages come from ServiceGroupListRequest.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests
{
    /// <summary>
    /// The where clause also has to satisfy ServiceGroupListRequest, so the type argument must be a
    /// KeyObject and an IGroupItem of ArtikelAufPlatzMitMhdChargen.
    /// </summary>
    public abstract class ArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikelAufPlatzMitMhdChargen> : ServiceGroupListRequest<TArtikelAufPlatzMitMhdChargen, ArtikelAufPlatzMitMhdChargen>,
        IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikelAufPlatzMitMhdChargen>
        where TArtikelAufPlatzMitMhdChargen : ArtikelAufPlatzMitMhdChargen
    {
        protected ArtikelAufPlatzMitMhdChargenServiceListRequest(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
