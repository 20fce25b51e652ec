/*
 * Looks up delivery-advice packages by tracking id in the orders from DataProvider, in three
 * scopes: all orders, one order chosen by key, or the orders of one supplier. Each method flattens
 * orders to their Avise and those to their Pakete, keeps exact TrackingId matches, pages with Skip
 * and Take, passes the list to CheckResult and runs the whole query inside DelayedTaskAsync with
 * the caller's token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class LieferAvisService : Service, ILieferAvisService
    {
        public LieferAvisService(IServiceProvider serviceProvider, ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        public async Task<List<LieferAvisPaket>> FindLieferAvisPaketeAsync(CancellationToken cancellationToken,
            string query,
            int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Select with explicit type arguments turns each LieferAvisPaketForFake into a
                // LieferAvisPaket so ToList yields the declared list type. The == comparison is
                // ordinal and case-sensitive. Paging follows source order, e.g. start 5 and length
                // 5 return matches six to ten.
                var result = DataProvider.LieferantenBestellungen
                    .SelectMany(bestellung => bestellung.Avise)
                    .SelectMany(avis => avis.Pakete)
                    .Where(p => p.TrackingId == query)
                    .Select<LieferAvisPaketForFake, LieferAvisPaket>(p => p)
                    .Skip(start).Take(length)
                    .ToList();

                CheckResult(result);

                return result;
            });
        }

        public async Task<List<LieferAvisPaket>> FindLieferAvisPaketeFromBestellungAsync(CancellationToken cancellationToken, int bestellungId, string query, int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // First throws InvalidOperationException when no order has this key, instead of
                // returning an empty list; only that one order's advices are searched.
                var result = DataProvider.LieferantenBestellungen
                    .First(bestellung => bestellung.Key == bestellungId).Avise
                    .SelectMany(avis => avis.Pakete)
                    .Where(p => p.TrackingId == query)
                    .Select<LieferAvisPaketForFake, LieferAvisPaket>(p => p)
                    .Skip(start).Take(length)
                    .ToList();

                CheckResult(result);

                return result;
            });
        }

        public async Task<List<LieferAvisPaket>> FindLieferAvisPaketeFromLieferantAsync(CancellationToken cancellationToken, int lieferantId, string query, int start = 0, int length = 5)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Orders are narrowed by LieferantenKey before flattening, so a package with the
                // same tracking id under another supplier never matches.
                var result = DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantId)
                    .SelectMany(bestellung => bestellung.Avise)
                    .SelectMany(avis => avis.Pakete)
                    .Where(p => p.TrackingId == query)
                    .Select<LieferAvisPaketForFake, LieferAvisPaket>(p => p)
                    .Skip(start).Take(length)
                    .ToList();

                CheckResult(result);

                return result;
            });
        }
    }
}
