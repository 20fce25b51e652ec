/*
 * Describes a request typed through IServiceListRequest with the Model.Zustand.Zustand type, whose
 * only parameter is an ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Retoure
{
    public interface IFindZustandForRetoureByArtikel : IServiceListRequest<Model.Zustand.Zustand>
    {
        int ArtikelId { get; set; }
    }
}
