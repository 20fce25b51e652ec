/*
 * Loads an article's preview image at a chosen size asynchronously, and clears the image cache.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using System.Threading.Tasks;

namespace CYLATRO.WMS.MobileApp.Service;

public interface IImageProvider
{
    Task LoadVorschauBildAsync(Artikel artikel, ImageSize size);
    void ClearCache();
}
