using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// Article list of one storage place, grouped by article with its MHD and batch children.
    /// </summary>
    public interface IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikelAufPlatzMitMhdChargen> : IServiceGroupListRequest<TArtikelAufPlatzMitMhdChargen>
        where TArtikelAufPlatzMitMhdChargen : ArtikelAufPlatzMitMhdChargen
    {
    }
}
