/*
 * Request contract with the same inputs as IFuelleBoxServiceRequest, but derived from the plain
 * IServiceRequest rather than an object request.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;

public interface ISelectBoxServiceRequest : IServiceRequest
{
    BoxenFuellenArtikelInfo ArtikelInfo { get; set; }
    int PicklistenId { get; set; }
}
