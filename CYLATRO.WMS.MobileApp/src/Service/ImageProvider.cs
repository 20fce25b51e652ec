/*
 * Loads preview images for articles through the image service and caches them in a static
 * dictionary shared by every instance, keyed by article key and image size. The requested pixel
 * size comes from the current window size and screen density, so a window-size change clears the
 * whole cache. Results are assigned to the article through the main-thread dispatcher, and a
 * not-found result is cached as null so it is not requested again.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Image;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;

namespace CYLATRO.WMS.MobileApp.Service
{
    public partial class ImageProvider : IImageProvider
    {
        // Thread-Sicherheit!
        private static readonly Dictionary<string, Image> ArtikelVorschauImageCache = new Dictionary<string, Image>();

        public int LoadVorschauBildCounter { get; set; }

        private readonly CYLATRO.MobileApp.Shared.Core.IServiceProvider _serviceProvider;
        private readonly IApplicationInfo _applicationInfo;

        public ImageProvider(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, IApplicationInfo applicationInfo)
        {
            _serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));

            _applicationInfo.WindowSizeChanged += OnWindowSizeChanged;
        }

        public async Task LoadVorschauBildAsync(Artikel artikel, ImageSize size)
        {
            // Incremented on every call, before any check, including calls that throw or return
            // early.
            LoadVorschauBildCounter++;

            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            // Articles with key 0 get no image lookup at all.
            if (artikel.Key == 0)
                return;

            // An image already set with a non-negative key is kept, so no cache or service lookup
            // happens.
            if (artikel.Bild != null && artikel.Bild.Key >= 0)
                return;

            string key = $"{artikel.Key}.{size}";

            lock (ArtikelVorschauImageCache)
            {
                // A cached null, stored after a not-found, also counts as a hit and sets the
                // article's image to null.
                if (ArtikelVorschauImageCache.ContainsKey(key))
                {
                    SetBildToArtikel(artikel, ArtikelVorschauImageCache[key]);
                    return;
                }
            }

            IImageService? service = _serviceProvider.GetInstanceOrNull<IImageService>();
            if (service == null)
            {
                return;
            }

            IApplicationInfo applicationInfo = _applicationInfo;
            // Example: a window 400 wide at density 2.5 requests 1000 pixels; the cast truncates
            // any fraction.
            int width = (int)(applicationInfo.WindowSize.Width * applicationInfo.ScreenDensity);
            int height = (int)(applicationInfo.WindowSize.Height * applicationInfo.ScreenDensity);

            try
            {
                Image? image = await service.GetVorschauImageByArtikelAsync(System.Threading.CancellationToken.None, artikel.Key, size, width, height);

                if (image != null)
                {
                    lock (ArtikelVorschauImageCache)
                    {
                        SetBildToArtikel(artikel, image);
                        // Assignment and cache write share one lock so readers never see the cache
                        // updated without the same image being dispatched.
                        ArtikelVorschauImageCache[key] = image;
                    }
                }
            }
            catch (NotFoundException)
            {
                lock (ArtikelVorschauImageCache)
                {
                    SetBildToArtikel(artikel, null);
                    // Caching null prevents repeated requests for an article that has no image,
                    // until the cache is cleared.
                    ArtikelVorschauImageCache[key] = null;
                }
            }
            catch (Exception)
            {
            }
        }

        public void ClearCache()
        {
            lock (ArtikelVorschauImageCache)
            {
                ArtikelVorschauImageCache.Clear();
            }
        }

        private void SetBildToArtikel(Artikel artikel, Image? bild)
        {
            // The assignment runs on the main thread, and is skipped when no dispatcher instance
            // is returned.
            _serviceProvider.GetInstance<IMainThreadDispatcher>()?.Invoke(() => artikel.Bild = bild);
        }

        private void OnWindowSizeChanged(System.Drawing.Size _) => ClearCache();
    }
}
