/*
 * Object request returning one WarenLagerPlatzAllInfo for the place given by LagerPlatzId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IGetLagerPlatzById : IServiceObjectRequest<WarenLagerPlatzAllInfo>
{
    int LagerPlatzId { get; set; }
}
