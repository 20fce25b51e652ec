/*
 * Serves article images from the in-memory DataProvider collections. Images are stored with Key
 * set to the article id, so reads filter on that key and AddImageToArtikelAsync adds entries that
 * later reads return. Each method runs its work inside the base class's DelayedTaskAsync with the
 * caller's token.
 */
using System.Linq;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Service;

using System.Threading;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class ImageService : Service, IImageService
    {
        public ImageService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        public async Task<List<Image>> GetAllImagesByArtikelAsync(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Matches on the image's Key, which AddImageToArtikelAsync fills with the article
                // id. An article with no images gives an empty list, which still goes through
                // CheckResult.
                var result = DataProvider.Images.Where(i => i.Key == artikelId).ToList();
                CheckResult(result);
                return result;
            });
        }

        public async Task<Image> GetVorschauImageByArtikelAsync(CancellationToken cancellationToken, int artikelId, ImageSize size, int maxWidth, int maxHeight)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Takes the first image stored under the article id in the collection's order, and
                // FirstOrDefault yields null when there is none.
                var result = DataProvider.Images.FirstOrDefault(i => i.Key == artikelId);
                CheckResult(result);
                return result;
            });
        }

        public async Task<Image> GetHerstellerImageByArtikelAsync(CancellationToken cancellationToken, int artikelId, int maxWidth, int maxHeight)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Returns the same embedded image for every article id, with Key 0 and a declared
                // size of 100 by 100, without reading DataProvider.
                var result = new Image() { Key = 0, Bild = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAGQAAABkCAYAAABw4pVUAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAA+QSURBVHhe7ZwJ8FZTH8fbEKGV0qIVQwalSKO0qmQJky2VoW1a7KUsqSntpdWu0IapJjRhsjQRWilKVBpFWVosrch538+v5/u8p8fzR/5/zz1P7/3O3Ln3nnvOXX7f81vOueecfC5GUIgJCQwxIYEhJiQwxIQEhpiQwBATEhhiQgJDTEhgiAkJDDEhgSEmJDDEhASGmJDAEBMSGGJCAkNMSGCICQkMMSGBISYkMMSEBIaYkMAQExIYYkICQ0xIYIgJCQwxIUHBuf8Biis3CBJPnNEAAAAASUVORK5CYII="), Breite = 100, Hoehe = 100 };
                CheckResult(result);
                return result;
            });
        }

        public async Task<Image> AddImageToArtikelAsync(CancellationToken cancellationToken, int artikelId, FileImage image, int maxWidth, int maxHeight, Guid identifier)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // The article lookup and its CheckResult run before anything is stored, so the
                // image is added only after the article has been checked.
                var artikel = DataProvider.ArtikelList.FirstOrDefault(a => a.Key == artikelId);
                CheckResult(artikel);
                var result = new Image();
                // Keying the new image by the article id is what lets GetAllImagesByArtikelAsync
                // and GetVorschauImageByArtikelAsync find it afterwards. Breite and Hoehe are left
                // unset here.
                result.Key = artikelId;
                result.Bild = image.Bild;
                DataProvider.Images.Add(result);
                return result;
            });
        }
    }
}
