/*
 * Describes a request typed through IServiceObjectRequest with ArtikelSubsetCalculationResponse,
 * pairing an integer ArtikelId with an ArtikelSubsetCalculationRequest payload called
 * CalculationRequest.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen
{
    public interface ICalculateTeilmengenValuesServiceRequest : IServiceObjectRequest<ArtikelSubsetCalculationResponse>
    {
        int ArtikelId { get; set; }
        ArtikelSubsetCalculationRequest CalculationRequest { get; set; }
    }
}
