/*
 * Holds the state of a Plusbuchung (article, storage location and comment), builds a
 * SingleWarenBuchung from it and hands that to the injected service request, whose Refresh sends
 * it. Setting BuchungArtikel or LagerPlatz to a non-null value raises OnArtikelSelected or
 * OnLagerplatzSelected, so a listener can move to the next step. The parameterless
 * PerformPlusbuchung reads BuchungArtikel, so an article must be selected before calling it. The
 * overload takes article info and location as arguments instead.
 */
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Plusbuchung
{
    using Artikel = CYLATRO.WMS.MobileApp.Model.Artikel.Artikel;

    public class Plusbuchung : DomainModel, IPlusbuchung
    {
        private WarenLagerPlatz _lagerPlatz;
        private WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithSeriennummer> _buchungArtikel;
        private SingleWarenBuchung _currentWarenBuchung;

        public event Action OnArtikelSelected;
        public event Action OnLagerplatzSelected;

        public string Comment { get; set; }
        public IPlusbuchungServiceRequest PlusbuchungServiceRequest { get; }
        public string LastScannedArtikelNummer { get; set; } = null;
        public WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithSeriennummer> BuchungArtikel
        {
            get => _buchungArtikel;
            set
            {
                Set(ref _buchungArtikel, value);
                // Only a non-null value raises the event, so clearing the article does not start
                // the next step.
                if (value != null)
                    OnArtikelSelected?.Invoke();
            }
        }

        public WarenLagerPlatz LagerPlatz
        {
            get => _lagerPlatz;
            set
            {
                Set(ref _lagerPlatz, value);
                // Only a non-null value raises the event, which is why ResetAfterBuchung can set
                // LagerPlatz to null without triggering anything.
                if (value != null)
                    OnLagerplatzSelected?.Invoke();
            }
        }

        public SingleWarenBuchung CurrentWarenBuchung { get => _currentWarenBuchung; set => Set(ref _currentWarenBuchung, value); }


        public Plusbuchung(IPlusbuchungServiceRequest plusbuchungServiceRequest)
        {
            PlusbuchungServiceRequest = plusbuchungServiceRequest ?? throw new ArgumentNullException(nameof(plusbuchungServiceRequest));
        }

        /// <summary>
        /// Clears the location, the built booking, the comment and the request's state.
        /// BuchungArtikel and LastScannedArtikelNummer are kept, so the same article stays selected
        /// for the next booking.
        /// </summary>
        public void ResetAfterBuchung()
        {
            LagerPlatz = null;
            CurrentWarenBuchung = null;
            PlusbuchungServiceRequest.Reset();
            Comment = null;
        }

        public void PerformPlusbuchung()
        {
            CreateWarenBuchung();
            // The request receives the booking just stored by CreateWarenBuchung, so
            // CurrentWarenBuchung and the sent booking are the same object.
            PlusbuchungServiceRequest.WarenBuchung = CurrentWarenBuchung;
            PlusbuchungServiceRequest.LagerPlatz = LagerPlatz;
            // Every new post starts with warnings not ignored.
            PlusbuchungServiceRequest.IgnoreWarnings = false;
            PlusbuchungServiceRequest.Refresh();
        }

        private void CreateWarenBuchung()
        {
            // Reads BuchungArtikel.ArtikelInfo, so a null BuchungArtikel throws a
            // NullReferenceException here.
            var warenBuchungArtikel = new SingleWarenBuchung
            {
                ArtikelInfo = BuchungArtikel.ArtikelInfo,
                Kommentar = Comment
            };

            CurrentWarenBuchung = warenBuchungArtikel;
        }



        /// <summary>
        /// Builds the booking inline from the arguments and the current Comment. Unlike the
        /// parameterless overload, it leaves CurrentWarenBuchung and LagerPlatz unchanged.
        /// </summary>
        public void PerformPlusbuchung(WarenBuchungArtikelInfoWithSeriennummer artikelInfo, WarenLagerPlatz warenLagerPlatz)
        {
            PlusbuchungServiceRequest.WarenBuchung = new SingleWarenBuchung
            {
                ArtikelInfo = artikelInfo,
                Kommentar = Comment
            };

            PlusbuchungServiceRequest.LagerPlatz = warenLagerPlatz;
            PlusbuchungServiceRequest.IgnoreWarnings = false;
            PlusbuchungServiceRequest.Refresh();
        }
    }
}
