/*
 * Holds the state of one Minusbuchung and turns it into a service call. Assigning a non-null
 * BuchungArtikel builds a SingleWarenBuchung from its ArtikelInfo and the current Comment. It
 * stores that in CurrentWarenBuchung and hands it, with LagerPlatz, to MinusbuchungServiceRequest
 * before calling Refresh. Assigning a non-null LagerPlatz raises OnLagerPlatzSelected. The public
 * PerformMinusbuchung overload sends a booking for an explicit article and place without touching
 * these properties, and ResetAfterBuchung clears the booking state between runs.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Minusbuchung
{
    public class Minusbuchung : DomainModel, IMinusbuchung
    {
        private WarenLagerPlatz _lagerPlatz;

        public Minusbuchung(IMinusbuchungServiceRequest minusbuchungServiceRequest)
        {
            // A null request throws here, so every other member can dereference
            // MinusbuchungServiceRequest without a check.
            MinusbuchungServiceRequest = minusbuchungServiceRequest ?? throw new ArgumentNullException(nameof(minusbuchungServiceRequest));
        }
        public string Comment { get; set; }

        public IMinusbuchungServiceRequest MinusbuchungServiceRequest { get; }

        private WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> _buchungArtikel;

        public WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithSeriennummer> BuchungArtikel
        {
            get => _buchungArtikel;
            set
            {
                Set(ref _buchungArtikel, value);

                // Setting this starts the booking at once, so Comment and LagerPlatz must already
                // hold their final values; assigning null only stores it.
                if (value != null)
                {
                    PerformMinusbuchung();
                }
            }
        }

        // Minusbuchung lagerplatz
        public event Action OnLagerPlatzSelected;
        public WarenLagerPlatz LagerPlatz
        {
            get { return _lagerPlatz; }
            set
            {
                Set(ref _lagerPlatz, value);

                // Only a non-null place raises the event, so clearing the place in
                // ResetAfterBuchung leads to no handler call.
                if (value != null)
                {
                    OnLagerPlatzSelected?.Invoke();
                }
                
            }
        }

        private SingleWarenBuchung _currentWarenBuchung;

        public SingleWarenBuchung CurrentWarenBuchung
        {
            get => _currentWarenBuchung;
            set => Set(ref _currentWarenBuchung, value);
        }
        public void ResetAfterBuchung()
        {
            LagerPlatz = null;

            CurrentWarenBuchung = null;
            MinusbuchungServiceRequest.Reset();
            Comment = null;
        }

        private void PerformMinusbuchung()
        {
            CreateWarenBuchung();

            // CreateWarenBuchung must run first, since it fills CurrentWarenBuchung, which is read
            // here.
            MinusbuchungServiceRequest.WarenBuchung = CurrentWarenBuchung;
            MinusbuchungServiceRequest.LagerPlatz = LagerPlatz;
            MinusbuchungServiceRequest.Refresh();
        }

        private void CreateWarenBuchung()
        {
            var buchung = new SingleWarenBuchung
            {
                ArtikelInfo = BuchungArtikel.ArtikelInfo,
                Kommentar = Comment
            };

            CurrentWarenBuchung = buchung;
        }

        /// <summary>
        /// Unlike the private overload, this leaves CurrentWarenBuchung, BuchungArtikel and
        /// LagerPlatz unchanged and sends the place passed in.
        /// </summary>
        public void PerformMinusbuchung(WarenBuchungArtikelInfoWithSeriennummer artikel, WarenLagerPlatz lagerPlatz)
        {
            MinusbuchungServiceRequest.WarenBuchung = new SingleWarenBuchung
            {
                ArtikelInfo = artikel,
                Kommentar = Comment
            };

            MinusbuchungServiceRequest.LagerPlatz = lagerPlatz;
            MinusbuchungServiceRequest.Refresh();
        }
    }
}
