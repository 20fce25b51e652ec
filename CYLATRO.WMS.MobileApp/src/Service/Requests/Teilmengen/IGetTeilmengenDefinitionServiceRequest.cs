/*
 * Describes a request typed through IServiceObjectRequest with ArtikelSubsetPositionDefinition,
 * whose only parameter is an integer ArtikelId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public interface IGetTeilmengenDefinitionServiceRequest : IServiceObjectRequest<ArtikelSubsetPositionDefinition>
    {
        int ArtikelId { get; set; }
    }
}
