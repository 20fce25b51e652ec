/*
 * Books a goods receipt that has no fixed order. PerformEinlagerung builds an Einlagerung from the
 * supplier, delivery note, comment, articles and order key, passes it and the storage place to the
 * service request, and refreshes that request. When the request succeeds, the handler copies the
 * returned order key and number back. If errors are reported, it marks the failed articles and
 * removes the ones that were booked. The constructor subscribes to OnSucceeded and Dispose
 * unsubscribes.
 */
using System;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.MobileApp.Shared.Core;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{
    public sealed class FreierWareneingang : BaseWareineingang<Artikel, WarenBuchungArtikelInfoEinlagerung>, IFreierWareneingang
    {
        #region ctor

        public FreierWareneingang(ILocalizationProvider localizationProvider,
                                  ICurrentDateProvider currentDateProvider,
                                  IFreierWareneingangServiceRequest einlagerungServiceRequest)
            : base(localizationProvider, currentDateProvider)
        {
            EinlagerungServiceRequest = einlagerungServiceRequest
                                     ?? throw new ArgumentNullException(nameof(einlagerungServiceRequest));
            // This subscription is paired with the unsubscribe in Dispose; without it, the request
            // would keep this instance reachable.
            EinlagerungServiceRequest.OnSucceeded += EinlagerungServiceRequest_OnSucceeded;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Starts at 0 and is sent with every booking. After a success it holds the key from the
        /// result, so later bookings reuse the same order until ResetLieferantBestellung sets it
        /// back to 0.
        /// </summary>
        public int LieferantBestellungKey { get; set; }

        public string LieferantBestellungNr { get; set; }

        public IFreierWareneingangServiceRequest EinlagerungServiceRequest { get; }

        #endregion

        #region Callbacks

        public Action Complete { get; set; }

        public Action CompleteAndStayPartially { get; set; }

        public Action Continue { get; set; }

        public Action NavigateBackToSelectLieferant { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Clears only per-booking state. Supplier, delivery note, order key and the article list
        /// stay, so the next booking continues the same order.
        /// </summary>
        public void ResetAfterEinlagerung()
        {
            LagerPlatz = null;
            CurrentEinlagerung = null;
            EinlagerungServiceRequest.Reset();
            Comment = null;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (EinlagerungServiceRequest != null)
            {
                EinlagerungServiceRequest.OnSucceeded -= EinlagerungServiceRequest_OnSucceeded;
            }
        }

        #endregion

        #region BaseWareneingang

        /// <summary>
        /// Articles already in the list go straight to continueAction; only new ones go through
        /// ContinueWithEinkaufswert.
        /// </summary>
        protected override void CheckArtikel(decimal neueMenge, Artikel artikel, Action continueAction)
        {
            // Artikel ist bereits vorhanden, wir müssen nicht erneut nachfragen.
            if (ContainsArtikel(artikel))
            {
                continueAction.Invoke();
                return;
            }

            ContinueWithEinkaufswert(neueMenge, artikel, continueAction);
        }

        protected override void PerformEinlagerung()
        {
            // Must run before the next line, because it is what sets CurrentEinlagerung.
            CreateEinlagerung();
            EinlagerungServiceRequest.Einlagerung = CurrentEinlagerung;
            EinlagerungServiceRequest.LagerPlatz = LagerPlatz;
            EinlagerungServiceRequest.Refresh();
        }

        #endregion

        #region private methods

        private void CreateEinlagerung()
        {
            // With no supplier selected, LieferantKey is sent as 0; Lieferdatum is the provider's
            // current time, not a user-entered date.
            var einlagerung = new Model.WarenBuchung.Einlagerung
            {
                LieferantKey = Lieferant?.Key ?? 0,
                Artikel = Artikel.Select(a => a.ArtikelInfo).ToList(),
                Lieferschein = Lieferschein,
                Lieferdatum = CurrentDateProvider.Now,
                Kommentar = Comment,
                LieferantenBestellungKey = LieferantBestellungKey
            };

            CurrentEinlagerung = einlagerung;
        }

        #endregion

        #region EventHandler

        private void EinlagerungServiceRequest_OnSucceeded()
        {
            FreierWareneingangResult result = EinlagerungServiceRequest?.Result;
            // A missing result changes nothing, not even the order key.
            if (result == null) return;

            // Stored before the error check, so even a partly failed booking keeps the order
            // reference for the retry.
            LieferantBestellungKey = result.LieferantenBestellungKey;
            LieferantBestellungNr = result.LieferantenBestellungNr;

            // Einlagerung erfolgreich -> alle Artikel haben gebucht
            if (result.FehlerBeiArtikelEingabe?.Count == 0) return;

            // Errors are marked before successful articles are removed, so only the failed
            // articles remain, each with its error text.
            SetErrorTextToArticlesWithErrors(result.FehlerBeiArtikelEingabe);
            DeleteArticlesWithEinlagerungSuccessful(result.ErfolgreichGebucht);
        }

        #endregion

        /// <summary>
        /// Clears the supplier-level state including all articles, but unlike ResetAfterEinlagerung
        /// it leaves the storage place, comment and request untouched.
        /// </summary>
        public void ResetLieferantBestellung()
        {
            Lieferschein = null;
            Lieferant = null;
            LieferantBestellungKey = 0;
            LieferantBestellungNr = null;
            Artikel.Clear();
        }
    }
}
