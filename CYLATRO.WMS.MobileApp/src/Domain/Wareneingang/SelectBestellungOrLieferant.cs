/*
 * Collects search inputs and drives the open-order lookups from them. Each input from
 * AddArtikelNummer is first searched as an article. If that finds nothing while no inputs exist
 * yet, it is searched as a delivery-advice package; if that also finds nothing, it is accepted as
 * a find when the server supports order-number search. An accepted input is appended to a copy of
 * the current inputs and passed to UpdateOffeneBestellungen, which, by Mode, sets one parameter on
 * either the open-orders or the suppliers request and refreshes it. When that request succeeds,
 * ArtikelNummern is rebuilt from the parameters it holds, and the collection is locked while it is
 * read or rebuilt.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    public sealed class SelectBestellungOrLieferant : DomainModel, ISelectBestellungOrLieferant
    {
        private readonly IUserState _userState;
        private BestellungOrLieferantDomainMode _mode;
        /// <summary>
        /// Raised by AddArtikelNummer when the input is already in ArtikelNummern; no search is
        /// started then.
        /// </summary>
        public event Action OnDuplicateArtikelNummerAdded;
        /// <summary>
        /// Raised for every search error that the not-found fallback steps do not handle.
        /// </summary>
        public event Action<Exception> OnFindThrewException;

        /// <summary>
        /// Any null argument throws. The six handlers subscribed here are removed again in Dispose.
        /// </summary>
        public SelectBestellungOrLieferant(
            IFindArtikelByArtikelSpeicherServiceRequest<Artikel> findArtikelByArtikelSpeicher,
            IOffeneBestellungenServiceRequest offeneBestellungen,
            ILieferantenMitOffenenBestellungenServiceRequest lieferantenMitOffenenBestellungen,
            IFindLieferAvisPaketeServiceRequest findLieferAvisPaketeServiceRequest,
            IUserState userState)
        {
            _userState = userState ?? throw new ArgumentNullException(nameof(userState));
            FindArtikelByArtikelSpeicher = findArtikelByArtikelSpeicher ?? throw new ArgumentNullException(nameof(findArtikelByArtikelSpeicher));
            LieferantenMitOffenenBestellungen = lieferantenMitOffenenBestellungen ?? throw new ArgumentNullException(nameof(lieferantenMitOffenenBestellungen));
            FindLieferAvisPaketeServiceRequest = findLieferAvisPaketeServiceRequest ?? throw new ArgumentNullException(nameof(findLieferAvisPaketeServiceRequest));
            OffeneBestellungen = offeneBestellungen ?? throw new ArgumentNullException(nameof(offeneBestellungen));

            OffeneBestellungen.OnSucceeded += OffeneBestellungen_OnSucceeded;
            LieferantenMitOffenenBestellungen.OnSucceeded += LieferantenMitOffenenBestellungen_OnSucceeded;
            FindArtikelByArtikelSpeicher.OnSucceeded += FindArtikelByKeyword_OnSucceeded;
            FindArtikelByArtikelSpeicher.OnThrewException += FindArtikelByKeyword_OnThrewException;
            FindLieferAvisPaketeServiceRequest.OnSucceeded += FindLieferAvisPaket_OnSucceeded;
            FindLieferAvisPaketeServiceRequest.OnThrewException += FindLieferAvisPaket_OnThrewException;
            ArtikelNummern = new ObservableCollection<string>();
        }

        public ObservableCollection<string> ArtikelNummern { get; }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so only the request that matches the current Mode is
        /// checked for a non-empty BestellNr.
        /// </summary>
        public bool IsBestellNrSuche =>
            Mode == BestellungOrLieferantDomainMode.Bestellung && !string.IsNullOrEmpty(OffeneBestellungen.BestellNr)
            || Mode == BestellungOrLieferantDomainMode.Lieferant && !string.IsNullOrEmpty(LieferantenMitOffenenBestellungen.BestellNr);

        public IFindArtikelByArtikelSpeicherServiceRequest<Artikel> FindArtikelByArtikelSpeicher { get; }

        public IOffeneBestellungenServiceRequest OffeneBestellungen { get; }

        public ILieferantenMitOffenenBestellungenServiceRequest LieferantenMitOffenenBestellungen { get; }

        public IFindLieferAvisPaketeServiceRequest FindLieferAvisPaketeServiceRequest { get; }

        public BestellungOrLieferantDomainMode Mode
        {
            get { return _mode; }
            // Switching mode reruns the lookup on the other request with the current inputs.
            // ToList hands it a snapshot taken under the lock.
            set
            {
                _mode = value;

                lock (ArtikelNummern)
                {
                    UpdateOffeneBestellungen(ArtikelNummern.ToList());
                }
            }
        }

        /// <summary>
        /// Removes the same six handlers the constructor added, so the requests no longer call into
        /// this instance after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            OffeneBestellungen.OnSucceeded -= OffeneBestellungen_OnSucceeded;
            LieferantenMitOffenenBestellungen.OnSucceeded -= LieferantenMitOffenenBestellungen_OnSucceeded;
            FindArtikelByArtikelSpeicher.OnSucceeded -= FindArtikelByKeyword_OnSucceeded;
            FindArtikelByArtikelSpeicher.OnThrewException -= FindArtikelByKeyword_OnThrewException;
            FindLieferAvisPaketeServiceRequest.OnSucceeded -= FindLieferAvisPaket_OnSucceeded;
            FindLieferAvisPaketeServiceRequest.OnThrewException -= FindLieferAvisPaket_OnThrewException;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Falls back to the package search only for exactly NotFoundException (GetType equality,
        /// so derived types go to the else branch), only while no inputs exist yet, and only with
        /// the Lieferavis feature. The same keyword is copied into Query, which OnFindSucceeded
        /// relies on.
        /// </summary>
        private void FindArtikelByKeyword_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException) && ArtikelNummern.Count == 0 &&
                _userState.CanServerSupportFeature(FeatureFlags.Lieferavis))
            {
                FindLieferAvisPaketeServiceRequest.Query = FindArtikelByArtikelSpeicher.SearchKeyword;
                FindLieferAvisPaketeServiceRequest.Refresh();
            }
            else
            {
                OnFindThrewException?.Invoke(e);
            }
        }

        /// <summary>
        /// Second stage of the fallback: an input unknown as article and as package is still
        /// accepted as a find. UpdateOffeneBestellungen then classifies it by the two searches'
        /// result lists and, when both are empty, uses it as an order number.
        /// </summary>
        private void FindLieferAvisPaket_OnThrewException(Exception e)
        {
            if (e.GetType() == typeof(NotFoundException) && ArtikelNummern.Count == 0
                    && _userState.CanServerSupportFeature(FeatureFlags.WareneingangBestellNummerSuche))
            {
                OnFindSucceeded();
            }
            else
            {
                OnFindThrewException?.Invoke(e);
            }
        }

        private void FindArtikelByKeyword_OnSucceeded()
        {
            OnFindSucceeded();
        }

        private void FindLieferAvisPaket_OnSucceeded()
        {
            OnFindSucceeded();
        }

        /// <summary>
        /// The keyword is always read from the article search, even after a package find, because
        /// the fallback searched the same keyword. Duplicates are dropped silently. ArtikelNummern
        /// itself is not changed here; for example, with ["A1"] and a new input "A2", the request
        /// gets ["A1","A2"], and the collection follows only when that request succeeds.
        /// </summary>
        private void OnFindSucceeded()
        {
            var searchKeyword = FindArtikelByArtikelSpeicher.SearchKeyword;

            if (ArtikelNummern.Contains(searchKeyword))
            {
                return;
            }

            var list = new List<string>(ArtikelNummern) { searchKeyword };

            UpdateOffeneBestellungen(list);
        }

        /// <summary>
        /// With no inputs and the option IstWareingangBestellungAnzeigen not set to true, both
        /// requests are reset and nothing is queried. With the option on, an empty article array is
        /// sent instead.
        /// </summary>
        private void UpdateOffeneBestellungen(List<string> artikelNummern)
        {
            var empty = artikelNummern.Count == 0;

            if (empty && _userState?.Options?.IstWareingangBestellungAnzeigen != true)
            {
                OffeneBestellungen.Reset();
                LieferantenMitOffenenBestellungen.Reset();
                return;
            }

            // A package result takes priority over an article result. Only the first entry is used
            // for a package identifier or an order number.
            if (Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                if (InputIsLieferAvisPaketIdentifier())
                {
                    OffeneBestellungen.LieferAvisIdentifier = artikelNummern.First();
                }
                else if (empty || InputIsArtikelIdentifier())
                {
                    OffeneBestellungen.ArtikelNummern = artikelNummern.ToArray();
                }
                else
                {
                    OffeneBestellungen.BestellNr = artikelNummern.First();
                }

                OffeneBestellungen.Refresh();
                return;
            }

            // Supplier mode follows the same classification as the order branch above.
            if (InputIsLieferAvisPaketIdentifier())
            {
                LieferantenMitOffenenBestellungen.LieferAvisIdentifier = artikelNummern.First();
            }
            else if (empty || InputIsArtikelIdentifier())
            {
                LieferantenMitOffenenBestellungen.ArtikelNummern = artikelNummern.ToArray();
            }
            else
            {
                LieferantenMitOffenenBestellungen.BestellNr = artikelNummern.First();
            }

            LieferantenMitOffenenBestellungen.Refresh();
        }

        /// <summary>
        /// Classification depends on the result lists of the latest searches, so a stale result
        /// list changes how the next input is routed.
        /// </summary>
        private bool InputIsLieferAvisPaketIdentifier()
        {
            return FindLieferAvisPaketeServiceRequest.ResultList.Count > 0;
        }

        private bool InputIsArtikelIdentifier()
        {
            return FindArtikelByArtikelSpeicher.ResultList.Count > 0;
        }

        private void LieferantenMitOffenenBestellungen_OnSucceeded()
        {
            ReplaceArtikelNummern(LieferantenMitOffenenBestellungen.ArtikelNummern, LieferantenMitOffenenBestellungen.LieferAvisIdentifier, LieferantenMitOffenenBestellungen.BestellNr);
        }

        private void OffeneBestellungen_OnSucceeded()
        {
            ReplaceArtikelNummern(OffeneBestellungen.ArtikelNummern, OffeneBestellungen.LieferAvisIdentifier, OffeneBestellungen.BestellNr);
        }

        /// <summary>
        /// Clears first, then adds article numbers, the package identifier and the order number in
        /// that order, skipping null or empty values. The collection therefore mirrors the
        /// succeeded request's parameters.
        /// </summary>
        private void ReplaceArtikelNummern(string[] nummern, string lieferAvisIdentifier, string bestellNr)
        {
            lock (ArtikelNummern)
            {
                ArtikelNummern.Clear();
                if (nummern?.Length > 0)
                {
                    foreach (var nummer in nummern)
                    {
                        ArtikelNummern.Add(nummer);
                    }
                }

                if (!string.IsNullOrEmpty(lieferAvisIdentifier))
                {
                    ArtikelNummern.Add(lieferAvisIdentifier);
                }

                if (!string.IsNullOrEmpty(bestellNr))
                {
                    ArtikelNummern.Add(bestellNr);
                }
            }
        }

        /// <summary>
        /// The duplicate check happens before any search. If inputs exist and the last package
        /// search had results, those inputs are discarded and the package search is reset before
        /// the new article search.
        /// </summary>
        public void AddArtikelNummer(string artikelNummer)
        {
            lock (ArtikelNummern)
            {
                if (ArtikelNummern.Contains(artikelNummer))
                {
                    OnDuplicateArtikelNummerAdded?.Invoke();
                    return;
                }

                if (ArtikelNummern?.Count > 0 && InputIsLieferAvisPaketIdentifier())
                {
                    ArtikelNummern?.Clear();
                    FindLieferAvisPaketeServiceRequest.Reset();
                }

                // The keyword must be set before Refresh; the outcome arrives through the
                // OnSucceeded or OnThrewException handlers.
                FindArtikelByArtikelSpeicher.SearchKeyword = artikelNummer;
                FindArtikelByArtikelSpeicher.Refresh();
            }
        }

        /// <summary>
        /// Clears the inputs and resets all four requests.
        /// </summary>
        public void Reset()
        {
            ArtikelNummern?.Clear();
            OffeneBestellungen?.Reset();

            FindArtikelByArtikelSpeicher?.Reset();
            LieferantenMitOffenenBestellungen?.Reset();
            FindLieferAvisPaketeServiceRequest?.Reset();
        }
    }
}
