/*
 * Looks up open supplier orders (LieferantenBestellung) by article numbers, delivery-advice
 * package, order number or supplier, and offers a completion call, all run through
 * DelayedTaskAsync against the inherited DataProvider. The three paged searches scan
 * DataProvider.LieferantenBestellungen with a matching predicate and collect every hit. Only then
 * do they hand the full list to GetLieferantenBestellungResultList, which cuts out the requested
 * page, blanks fields the connected server version cannot supply and runs CheckResult. The
 * supplier search instead filters by today's creation date and returns all hits, with no paging or
 * field blanking.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Service;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;

#endregion

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{

    public class BestellungService : Service,

                                     IBestellungService
    {
        public BestellungService(CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        /// <summary>
        /// Paging happens after filtering, so start and length count matches, not stored orders.
        /// With 25 matches, start 10 and length 10 return matches 10 to 19 (zero-based), start 20
        /// returns the last 5, and start 30 returns an empty list, which still goes through
        /// CheckResult.
        /// </summary>
        private List<LieferantenBestellung> GetLieferantenBestellungResultList(List<LieferantenBestellung> result, int start, int length)
        {
            List<LieferantenBestellung> list = result.Skip(start).Take(length).ToList();

            // Servers older than the LieferantenBestellungMitBezugsAuftrag status get
            // BezugsAuftragsNr, FremdbelegNr and Status cleared. The less-than comparison relies
            // on the declared order of the ServerVersionStatus values.
            if (DataProvider.ServerVersionStatus < ServerVersionStatus.LieferantenBestellungMitBezugsAuftrag)
            {
                // Nothing before this loop makes copies, so the properties are set to null on the
                // very objects that were enumerated from DataProvider.LieferantenBestellungen.
                list.ForEach(bestellung =>
                             {
                                 bestellung.BezugsAuftragsNr = null;
                                 bestellung.FremdbelegNr     = null;
                                 bestellung.Status           = null;
                             });
            }

            CheckResult(list);

            return list;
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenAsync(CancellationToken cancellationToken,
                                                                                   int               start       = 0,
                                                                                   int               length      = 10,
                                                                                   params string[]   artikelNummern)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 List<LieferantenBestellung> result = new List<LieferantenBestellung>();

                                                                 foreach (LieferantenBestellungForFake bestellung in DataProvider.LieferantenBestellungen)
                                                                 {
                                                                     // An order is kept when
                                                                     // BestellungIsOpenAndMatchesAllEans returns true for
                                                                     // it and the whole artikelNummern array. Because of
                                                                     // the params signature, a call with no numbers
                                                                     // passes an empty array rather than null.
                                                                     if (BestellungIsOpenAndMatchesAllEans(bestellung, artikelNummern))

                                                                     {
                                                                         result.Add(bestellung);
                                                                     }
                                                                 }

                                                                 return GetLieferantenBestellungResultList(result, start, length);
                                                             });
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenByLieferAvisPaketAsync(CancellationToken cancellationToken, string query, int start = 0, int length = 10)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 List<LieferantenBestellung> result = new List<LieferantenBestellung>();

                                                                 foreach (LieferantenBestellungForFake bestellung in DataProvider.LieferantenBestellungen)
                                                                 {
                                                                     // query goes unchanged to
                                                                     // BestellungIsOpenAndMatchesLieferAvisPaket; the
                                                                     // scan and the paging match
                                                                     // FindOffeneBestellungenAsync.
                                                                     if (BestellungIsOpenAndMatchesLieferAvisPaket(bestellung, query))
                                                                     {
                                                                         result.Add(bestellung);
                                                                     }
                                                                 }

                                                                 return GetLieferantenBestellungResultList(result, start, length);
                                                             });
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenByBestellNrAsync(CancellationToken cancellationToken, string bestellNr, int start = 0, int length = 10)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 List<LieferantenBestellung> result = new List<LieferantenBestellung>();

                                                                 foreach (LieferantenBestellungForFake bestellung in DataProvider.LieferantenBestellungen)
                                                                 {
                                                                     // Same scan-then-page flow, matching each order
                                                                     // against bestellNr through
                                                                     // BestellungIsOpenAndMatchesBestellNr.
                                                                     if (BestellungIsOpenAndMatchesBestellNr(bestellung, bestellNr))

                                                                     {
                                                                         result.Add(bestellung);
                                                                     }
                                                                 }

                                                                 return GetLieferantenBestellungResultList(result, start, length);
                                                             });
        }

        public async Task CompleteBestellungAsync(CancellationToken cancellationToken, int bestellungKey, Guid identifier)
        {
            // The action is empty, so the call completes once DelayedTaskAsync has handled the
            // token, without reading or changing any order.
            await DelayedTaskAsync(cancellationToken, () => { });
        }

        public async Task<List<LieferantenBestellung>> FindOffeneBestellungenByLieferantAsync(CancellationToken cancellationToken, int lieferantKey)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
                                                             {
                                                                 // Keeps orders of the given supplier whose Erstellt
                                                                 // date, with its time part dropped, equals
                                                                 // CurrentDateProvider.Today; an order created
                                                                 // yesterday at 23:59 is therefore excluded. The `as`
                                                                 // cast only upcasts each fake order to its base
                                                                 // type.
                                                                 List<LieferantenBestellung> result = DataProvider.LieferantenBestellungen.Where(b => b.LieferantenKey == lieferantKey && b.Erstellt.Date == DataProvider.CurrentDateProvider.Today).Select(b => b as LieferantenBestellung).ToList();

                                                                 // This result bypasses
                                                                 // GetLieferantenBestellungResultList, so neither
                                                                 // paging nor the server-version field clearing
                                                                 // applies here.
                                                                 CheckResult(result);

                                                                 return result;
                                                             });
        }
    }
}
