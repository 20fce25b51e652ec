/*
 * List request that returns Image items for a whole Artikel object instead of an id.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;


namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IImageServiceRequest : IServiceListRequest<Image>
{
    Artikel Artikel { get; set; }
}
