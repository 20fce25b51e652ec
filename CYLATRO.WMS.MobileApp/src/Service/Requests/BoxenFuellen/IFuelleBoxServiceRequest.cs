/*
 * Request contract pairing BoxenFuellenArtikelInfo with a PicklistenId, answered with
 * BoxenFuellenDaten; ISelectBoxServiceRequest takes the same two inputs.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;

public interface IFuelleBoxServiceRequest : IServiceObjectRequest<BoxenFuellenDaten>
{
    BoxenFuellenArtikelInfo ArtikelInfo { get; set; }
    int PicklistenId { get; set; }
}
