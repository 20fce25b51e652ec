/*
 * Object request returning one BoxPlatzAllInfo for the box given by BoxId.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IFindBoxById : IServiceObjectRequest<BoxPlatzAllInfo>
{
    int BoxId { get; set; }
}
