/*
 * Request contract carrying an ArtikelId and a FileImage, answered with an Image model.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Image;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IAddArtikelImageServiceRequest : IServiceObjectRequest<Image>
{
    int ArtikelId { get; set; }

    FileImage Image { get; set; }
}
