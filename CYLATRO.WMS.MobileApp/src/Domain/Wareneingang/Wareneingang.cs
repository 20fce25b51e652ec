/*
 * Holds the chosen order, supplier or delivery-advice package for a goods receipt, builds an
 * Einlagerung from it and the collected articles, and sends it through EinlagerungServiceRequest.
 * Setting Bestellung or Lieferant clears the other one, switches Mode, empties Artikel and raises
 * OnBestellungOrLieferantSelected. Picking a package also empties Artikel, while picking an
 * article clears the package. CheckArtikel compares each quantity with the remaining open quantity
 * and asks through OnUeberlieferung before accepting more. After booking, articles with errors get
 * error texts and the booked ones are removed.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.LieferAvis;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    using Einlagerung = CYLATRO.WMS.MobileApp.Model.WarenBuchung.Einlagerung;

    public class Wareneingang : BaseWareineingang<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>, IWareneingang
    {
        private LieferantenBestellung _bestellung;
        private Lieferant _lieferant;
        private BestellungOrLieferantDomainMode _mode;
        private LieferAvisPaket _lieferAvisPaket;

        public event Action OnBestellungOrLieferantSelected;
        public event Action OnLieferAvisPaketSelected;
        public event Action OnBestellungOrLieferantAbgeschlossen;
        /// <summary>
        /// Arguments: the new quantity, the remaining open quantity, the ordered quantity, and the
        /// continuation to invoke if the larger quantity is accepted.
        /// </summary>
        public event Action<decimal, decimal, decimal, Action> OnUeberlieferung;
        public IEinlagerungServiceRequest EinlagerungServiceRequest { get; }

        public BestellungOrLieferantDomainMode Mode
        {
            get { return _mode; }
            private set { Set(ref _mode, value); }
        }

        public Wareneingang(IEinlagerungServiceRequest einlagerungServiceRequest,
            ICurrentDateProvider currentDateProvider,
            ILocalizationProvider localizationProvider)
            : base(localizationProvider, currentDateProvider)
        {
            EinlagerungServiceRequest = einlagerungServiceRequest ?? throw new ArgumentNullException(nameof(einlagerungServiceRequest));
            EinlagerungServiceRequest.OnSucceeded += EinlagerungServiceRequest_OnSucceeded;
        }

        public LieferantenBestellung Bestellung
        {
            get
            {
                return _bestellung;
            }
            // The supplier is cleared before the new value is stored; its setter gets null, so it
            // neither switches Mode nor raises an event. Listeners are notified only after the new
            // order is stored, and assigning null just clears it.
            set
            {
                if (value != null)
                {
                    Lieferant = null;
                    Mode = BestellungOrLieferantDomainMode.Bestellung;
                }

                Set(ref _bestellung, value);

                if (value != null)
                {
                    BestellungOrLieferantSelected();
                }
            }
        }

        public Lieferant Lieferant
        {
            get
            {
                return _lieferant;
            }
            set
            {
                if (value != null)
                {
                    Bestellung = null;
                    Mode = BestellungOrLieferantDomainMode.Lieferant;
                }

                Set(ref _lieferant, value);

                if (value != null)
                {
                    BestellungOrLieferantSelected();
                }
            }
        }

        public LieferAvisPaket LieferAvisPaket
        {
            get
            {
                return _lieferAvisPaket;
            }
            // A non-null package empties Artikel; assigning null, as after a booking, keeps the
            // articles.
            set
            {
                Set(ref _lieferAvisPaket, value);

                if (value != null)
                {
                    Artikel.Clear();
                    OnLieferAvisPaketSelected?.Invoke();
                }
            }
        }

        /// <summary>
        /// Clears location, current booking, request state, comment and package, but keeps the
        /// selected order or supplier and Mode.
        /// </summary>
        public void ResetAfterEinlagerung()
        {
            LagerPlatz = null;
            CurrentEinlagerung = null;
            EinlagerungServiceRequest.Reset();
            Comment = null;

            LieferAvisPaket = null;
        }

        protected override void Dispose(bool disposing)
        {
            EinlagerungServiceRequest.OnSucceeded -= EinlagerungServiceRequest_OnSucceeded;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Choosing an article drops any selected package before the base handling runs.
        /// </summary>
        protected override void ArtikelSelected()
        {
            LieferAvisPaket = null;
            base.ArtikelSelected();
        }

        /// <summary>
        /// Example: ordered 10, delivered 6 gives rest 4. A quantity of 4 passes; an article
        /// already in Artikel continues directly, and a new one goes through
        /// ContinueWithEinkaufswert. A quantity of 5 raises OnUeberlieferung(5, 4, 10, …), and that
        /// continuation always goes through ContinueWithEinkaufswert.
        /// </summary>
        protected override void CheckArtikel(decimal neueMenge, ArtikelFromBestellung artikel, Action continueAction)
        {
            var rest = artikel.Menge - artikel.MengeGeliefert;

            if (neueMenge <= rest)
            {
                if (ContainsArtikel(artikel))
                {
                    continueAction();
                }
                else
                {
                    ContinueWithEinkaufswert(neueMenge, artikel, continueAction);
                }
            }
            else
            {
                OnUeberlieferung?.Invoke(neueMenge, rest, artikel.Menge, () => ContinueWithEinkaufswert(neueMenge, artikel, continueAction));
            }
        }

        /// <summary>
        /// CurrentEinlagerung must be built before it is copied to the request. Warnings are not
        /// ignored on this send.
        /// </summary>
        protected override void PerformEinlagerung()
        {
            CreateEinlagerung();

            EinlagerungServiceRequest.Einlagerung = CurrentEinlagerung;
            EinlagerungServiceRequest.LagerPlatz = LagerPlatz;
            EinlagerungServiceRequest.IgnoreWarnings = false;
            EinlagerungServiceRequest.Refresh();
        }

        private void CreateEinlagerung()
        {
            var einlagerung = new Einlagerung();

            // Order mode needs Bestellung set and takes both keys from it; supplier mode needs
            // Lieferant set.
            if (Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                einlagerung.LieferantenBestellungKey = Bestellung.Key;
                einlagerung.LieferantKey = Bestellung.LieferantenKey;
            }
            else
            {
                einlagerung.LieferantKey = Lieferant.Key;
            }

            einlagerung.Artikel = Artikel.Select(a => a.ArtikelInfo).ToList();
            einlagerung.LieferAvisPaket = LieferAvisPaket;
            einlagerung.Lieferschein = Lieferschein;
            einlagerung.Lieferdatum = CurrentDateProvider.Now;
            einlagerung.Kommentar = Comment;

            CurrentEinlagerung = einlagerung;
        }

        /// <summary>
        /// Nothing happens without a result or with an empty error list. A null error list makes
        /// the comparison false, so that case still reaches the two calls below.
        /// </summary>
        private void EinlagerungServiceRequest_OnSucceeded()
        {
            var einlagerungResult = EinlagerungServiceRequest?.Result;
            if (einlagerungResult is null)
            {
                return;
            }

            if (einlagerungResult.FehlerBeiArtikelEingabe?.Count == 0)
            {
                return;
            }

            SetErrorTextToArticlesWithErrors(einlagerungResult.FehlerBeiArtikelEingabe);
            DeleteArticlesWithEinlagerungSuccessful(einlagerungResult.ErfolgreichGebucht);
        }

        /// <summary>
        /// Articles collected for an earlier selection are dropped before listeners learn of the
        /// new one.
        /// </summary>
        private void BestellungOrLieferantSelected()
        {
            Artikel.Clear();
            OnBestellungOrLieferantSelected?.Invoke();
        }

        public void BestellungOrLieferantAbgeschlossen()
        {
            OnBestellungOrLieferantAbgeschlossen?.Invoke();
        }
    }
}
