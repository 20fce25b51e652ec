/*
 * Finds suppliers with at least one order accepted by an order predicate
 * (BestellungIsOpenAndMatchesAllEans, BestellungIsOpenAndMatchesLieferAvisPaket or
 * BestellungIsOpenAndMatchesBestellNr), or lists all suppliers. Each search checks every supplier
 * in DataProvider against every order and collects the suppliers that match. It then hands them to
 * GetLieferantenResultList, which sorts by Firma, pages and runs CheckResult. All work runs inside
 * DelayedTaskAsync with the caller's token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class LieferantService : Service, ILieferantService
    {
        public LieferantService(IServiceProvider serviceProvider, ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        /// <summary>
        /// Sorting comes before paging, so a page is cut from the sorted order: with Firma values
        /// C, A, B, start 1 and length 1 return B. OrderBy is stable, so equal Firma values keep
        /// their input order, and a new list is built without changing the input.
        /// </summary>
        private List<Lieferant> GetLieferantenResultList(List<Lieferant> result, int start, int length)
        {
            var finalResult = result.OrderBy(l => l.Firma).Skip(start).Take(length).ToList();

            CheckResult(finalResult);

            return finalResult;
        }

        /// <summary>
        /// artikelNummern is a params array, so a call without article numbers passes an empty
        /// array to the predicate, not null.
        /// </summary>
        public async Task<List<Lieferant>> FindLieferantMitOffenerBestellungAsync(CancellationToken cancellationToken,
            int start = 0,
            int length = 10,
            params string[] artikelNummern)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var lieferanten = new List<Lieferant>();

                // The scan costs suppliers times orders checks. The break after the first matching
                // order keeps each supplier in the list at most once.
                foreach (var lieferant in DataProvider.Lieferanten)
                {
                    foreach (var bestellung in DataProvider.LieferantenBestellungen)
                    {
                        if (bestellung.LieferantenKey.Equals(lieferant.Key) &&
                            BestellungIsOpenAndMatchesAllEans(bestellung, artikelNummern))
                        {
                            lieferanten.Add(lieferant);
                            break;
                        }
                    }
                }

                return GetLieferantenResultList(lieferanten, start, length);
            });
        }

        public async Task<List<Lieferant>> FindLieferantMitOffenerBestellungByLieferAvisPaketAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 10)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var lieferanten = new List<Lieferant>();

                // Same supplier-by-order scan as above; only the order predicate and its
                // tracking-id argument differ.
                foreach (var lieferant in DataProvider.Lieferanten)
                {
                    foreach (var bestellung in DataProvider.LieferantenBestellungen)
                    {
                        if (bestellung.LieferantenKey.Equals(lieferant.Key) &&
                            BestellungIsOpenAndMatchesLieferAvisPaket(bestellung, query))
                        {
                            lieferanten.Add(lieferant);
                            break;
                        }
                    }
                }

                return GetLieferantenResultList(lieferanten, start, length);
            });
        }

        public async Task<List<Lieferant>> FindLieferantMitOffenerBestellungByBestellNrAsync(CancellationToken cancellationToken, string bestellNr, int start = 0, int length = 10)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                var lieferanten = new List<Lieferant>();

                // Same scan again, with the order-number predicate as the criterion.
                foreach (var lieferant in DataProvider.Lieferanten)
                {
                    foreach (var bestellung in DataProvider.LieferantenBestellungen)
                    {
                        if (bestellung.LieferantenKey.Equals(lieferant.Key) &&
                            BestellungIsOpenAndMatchesBestellNr(bestellung, bestellNr))
                        {
                            lieferanten.Add(lieferant);
                            break;
                        }
                    }
                }

                return GetLieferantenResultList(lieferanten, start, length);
            });
        }

        public async Task<List<Lieferant>> GetLieferantenAsync(CancellationToken cancellationToken, int start = 0, int length = 10)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // No filter here: every supplier is sorted and paged, e.g. start 0 and length 10
                // yield the first ten by Firma.
                return GetLieferantenResultList(DataProvider.Lieferanten, start, length);
            });
        }
    }
}
