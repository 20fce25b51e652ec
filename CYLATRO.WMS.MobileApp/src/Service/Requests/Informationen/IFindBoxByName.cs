/*
 * Object request returning a BoxPlatz, carrying both a BoxName string and an integer BoxplatzKey.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IFindBoxByName : IServiceObjectRequest<BoxPlatz>
{
    string BoxName { get; set; }

    int BoxplatzKey { get; set; }
}
