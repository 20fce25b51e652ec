using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local {
    /// <summary>
    /// Local condition service; the article id is ignored, so every article gets the same
    /// conditions and return reasons.
    /// </summary>
    public class ZustandService : Service, IZustandService
    {
        public ZustandService(IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(serviceProvider, settingsData, localizationProvider) { }

        /// <summary>
        /// Lädt die möglichen Zustände anhand der ArtikelId (und der Zustandsart)
        /// </summary>
        public async Task<List<Zustand>> FindZustandByArtikelAsync(CancellationToken cancellationToken, int artikelId) {
            // Only conditions with IsBestandsfuehrung set are returned here, while the return
            // variant below gets the full list.
            return await DelayedTaskAsync(cancellationToken, () => DataProvider.ZustandList.Where(z => z.IsBestandsfuehrung).ToList());
        }

        /// <summary>
        /// Lädt die möglichen Zustände anhand der Artikelid 
        /// und der Zustandsart Retoure
        /// </summary>
        public async Task<List<Zustand>> FindZustandForRetoureByArtikelAsync(CancellationToken cancellationToken, int artikelId) {
            // Returns the whole DataProvider list unfiltered and uncopied, so changes to the
            // result reach the shared data.
            return await DelayedTaskAsync(cancellationToken, () => DataProvider.ZustandList);
        }

        /// <summary>
        /// Lädt die möglichen Retourenaktionen zum angegebenen Artikel
        /// </summary>
        public async Task<List<ReturnReason>> FindReturnReasonAsync(CancellationToken cancellationToken, int artikelId)
        {
            // Every article gets the same shared reason list, and the list itself is returned, not
            // a copy.
            return await DelayedTaskAsync(cancellationToken, () => DataProvider.ReturnReasonList);
        }
    }
}
