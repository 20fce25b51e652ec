/*
 * Shared base for incoming-goods flows over an article list. It holds the supplier, delivery note,
 * comment, storage place and current Einlagerung, and leaves the Einlagerung itself to subclasses
 * through PerformEinlagerung. Steps that need user input go through callback properties that a
 * consumer assigns. The purchase-value prompt receives a continuation that then shows the notes
 * prompt, and that prompt receives the final continuation.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    using Einlagerung = CYLATRO.WMS.MobileApp.Model.WarenBuchung.Einlagerung;

    public abstract class BaseWareineingang<TArtikel, TArtikelInfo> : ArtikelListDomain<TArtikel, TArtikelInfo>, IBaseWareneingang where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new() where TArtikel : Artikel
    {
        private WarenLagerPlatz _lagerPlatz;
        private string _comment;
        private string _lieferschein;
        private Einlagerung _currentEinlagerung;

        public Lieferant Lieferant { get; set; }
        /// <summary>
        /// Receives the continuation to run once a purchase value has been entered.
        /// </summary>
        public Action<Action> OnEnterEinkaufswert { get; set; }
        public Action<decimal, TArtikel, Action> OnDisplayHinweise { get; set; }
        /// <summary>
        /// Receives the value passed to EnterEinkaufswert.
        /// </summary>
        public Action<decimal> OnEinkaufswertEnterd { get; set; }

        public WarenLagerPlatz LagerPlatz
        {
            get => _lagerPlatz;
            set
            {
                Set(ref _lagerPlatz, value);
                // A non-null place triggers the Einlagerung right after Set has run; assigning
                // null only clears the place.
                if (value != null)
                    PerformEinlagerung();
            }
        }

        public string Lieferschein
        {
            get => _lieferschein;
            set => Set(ref _lieferschein, value);
        }

        public string Comment
        {
            get => _comment;
            set => Set(ref _comment, value);
        }
        public Einlagerung CurrentEinlagerung
        {
            get => _currentEinlagerung;
            set => Set(ref _currentEinlagerung, value);
        }

        protected ICurrentDateProvider CurrentDateProvider { get; }

        /// <summary>
        /// Called by the LagerPlatz setter whenever a non-null place is assigned.
        /// </summary>
        protected abstract void PerformEinlagerung();

        protected BaseWareineingang(ILocalizationProvider localizationProvider, ICurrentDateProvider currentDateProvider) : base(localizationProvider)
        {
            CurrentDateProvider = currentDateProvider;
        }

        /// <summary>
        /// If OnEnterEinkaufswert is unset, nothing happens and continueAction never runs.
        /// ContinueWithHinweise likewise drops the action when OnDisplayHinweise is unset.
        /// </summary>
        protected void ContinueWithEinkaufswert(decimal neueMenge, TArtikel artikel, Action continueAction)
        {
            OnEnterEinkaufswert?.Invoke(() => ContinueWithHinweise(neueMenge, artikel, continueAction));
        }

        protected void ContinueWithHinweise(decimal neueMenge, TArtikel artikel, Action continueAction)
        {
            OnDisplayHinweise?.Invoke(neueMenge, artikel, continueAction);
        }

        public void EnterEinkaufswert(decimal einkaufswert)
        {
            OnEinkaufswertEnterd?.Invoke(einkaufswert);
        }
    }
}
