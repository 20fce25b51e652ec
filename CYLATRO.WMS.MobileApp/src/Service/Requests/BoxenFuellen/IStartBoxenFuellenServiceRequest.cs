/*
 * Object request taking a single PicklisteOrBestellNr string and answered with BoxenFuellenDaten.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten;

namespace CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;

public interface IStartBoxenFuellenServiceRequest : IServiceObjectRequest<BoxenFuellenDaten>
{
    string PicklisteOrBestellNr { get; set; }
}
