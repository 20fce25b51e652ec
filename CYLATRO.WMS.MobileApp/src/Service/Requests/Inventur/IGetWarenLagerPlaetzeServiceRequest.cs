/*
 * List request yielding WarenLagerPlatzInventur entries for the Inventur given by InventurId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Inventur;

public interface IGetWarenLagerPlaetzeServiceRequest : IServiceListRequest<WarenLagerPlatzInventur>
{
    int InventurId { get; set; }
}
