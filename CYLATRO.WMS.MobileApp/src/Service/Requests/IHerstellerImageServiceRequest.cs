/*
 * Requests a single Image for an article id at the given Width and Heigth.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Image;


namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IHerstellerImageServiceRequest : IServiceObjectRequest<Image>
{
    int ArtikelId { get; set; }
    int Width { get; set; }
    int Heigth { get; set; }
}
