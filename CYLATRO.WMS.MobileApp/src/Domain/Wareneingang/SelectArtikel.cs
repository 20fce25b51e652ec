/*
 * Bundles the service requests an article-selection step needs, one per order and one per supplier
 * for each of these: open positions, open positions with a keyword, stored articles and
 * delivery-advice packages. The constructor rejects every null request, so the eight properties
 * are never null afterwards. FindArtikelInLoadedLists searches only the results the two plain
 * open-position requests already hold, and issues no request of its own.
 */
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    public class SelectArtikel : DomainModel, ISelectArtikel
    {
        /// <summary>
        /// All eight requests are required; each null argument throws ArgumentNullException naming
        /// that parameter.
        /// </summary>
        public SelectArtikel(IOffenePositionenDerBestellungServiceRequest offenePositionenDerBestellung,
            IOffenePositionenDesLieferantenServiceRequest offenePositionenDesLieferanten,
            IOffenePositionenDerBestellungServiceRequestMitKeyword offenePositionenDerBestellungMitKeyword,
            IOffenePositionenDesLieferantenServiceRequestMitKeyword offenePositionenDesLieferantenMitKeyword,
            IEingelagerteArtikelDerBestellungServiceRequest eingelagerteArtikelDerBestellung,
            IEingelagerteArtikelDesLieferantenServiceRequest eingelagerteArtikelDesLieferanten,
            ILieferAvisPaketeDerBestellungServiceRequest lieferAvisPaketeDerBestellung,
            ILieferAvisPaketeDesLieferantenServiceRequest lieferAvisPaketeDesLieferanten)
        {
            EingelagerteArtikelDerBestellung =
                eingelagerteArtikelDerBestellung
                ?? throw new ArgumentNullException(nameof(eingelagerteArtikelDerBestellung));
            EingelagerteArtikelDesLieferanten =
                eingelagerteArtikelDesLieferanten
                ?? throw new ArgumentNullException(nameof(eingelagerteArtikelDesLieferanten));
            LieferAvisPaketeDerBestellung =
                lieferAvisPaketeDerBestellung
                ?? throw new ArgumentNullException(nameof(lieferAvisPaketeDerBestellung));
            LieferAvisPaketeDesLieferanten =
                lieferAvisPaketeDesLieferanten
                ?? throw new ArgumentNullException(nameof(lieferAvisPaketeDesLieferanten));

            OffenePositionenDesLieferanten =
                offenePositionenDesLieferanten
                ?? throw new ArgumentNullException(nameof(offenePositionenDesLieferanten));
            OffenePositionenDerBestellung =
                offenePositionenDerBestellung
                ?? throw new ArgumentNullException(nameof(offenePositionenDerBestellung));

            OffenePositionenDesLieferantenMitKeyword =
                offenePositionenDesLieferantenMitKeyword
                ?? throw new ArgumentNullException(nameof(offenePositionenDesLieferantenMitKeyword));
            OffenePositionenDerBestellungMitKeyword =
                offenePositionenDerBestellungMitKeyword
                ?? throw new ArgumentNullException(nameof(offenePositionenDerBestellungMitKeyword));
        }

        public IOffenePositionenDerBestellungServiceRequest OffenePositionenDerBestellung { get; }
        public IOffenePositionenDesLieferantenServiceRequest OffenePositionenDesLieferanten { get; }
        public IOffenePositionenDerBestellungServiceRequestMitKeyword OffenePositionenDerBestellungMitKeyword { get; }
        public IOffenePositionenDesLieferantenServiceRequestMitKeyword OffenePositionenDesLieferantenMitKeyword { get; }
        public IEingelagerteArtikelDerBestellungServiceRequest EingelagerteArtikelDerBestellung { get; }
        public IEingelagerteArtikelDesLieferantenServiceRequest EingelagerteArtikelDesLieferanten { get; }
        public ILieferAvisPaketeDerBestellungServiceRequest LieferAvisPaketeDerBestellung { get; }
        public ILieferAvisPaketeDesLieferantenServiceRequest LieferAvisPaketeDesLieferanten { get; }

        /// <summary>
        /// Returns matches for artikelNummer from the order's open positions first, then from the
        /// supplier's, keeping the first article seen for each Key. For example, if the order list
        /// matches keys A and B and the supplier list matches B and C, the result is A, B, C, with
        /// B taken from the order list.
        /// </summary>
        public List<ArtikelFromBestellung> FindArtikelInLoadedLists(string artikelNummer)
        {
            var result = new List<ArtikelFromBestellung>();
            // A null number yields a new empty list, never null.
            if (artikelNummer == null)
                return result;

            // MatchArtikel builds the filter predicate from the number; a null ResultList skips
            // this source without error.
            var resultList = OffenePositionenDerBestellung?.ResultList?.Where(Model.Artikel.Artikel.MatchArtikel<ArtikelFromBestellung>(artikelNummer));
            if (resultList != null)
                foreach (var artikel in resultList)
                    if (!result.Any(a => a.Key == artikel.Key))
                        result.Add(artikel);

            // Same search over the supplier's open positions, appended after the order's. The
            // keyword, stored-article and delivery-advice requests are not consulted here.
            resultList = OffenePositionenDesLieferanten?.ResultList?.Where(Model.Artikel.Artikel.MatchArtikel<ArtikelFromBestellung>(artikelNummer));
            if (resultList != null)
                foreach (var artikel in resultList)
                    if (!result.Any(a => a.Key == artikel.Key))
                        result.Add(artikel);

            // Order follows the source lists: order positions, then supplier positions.
            return result;
        }
    }
}
