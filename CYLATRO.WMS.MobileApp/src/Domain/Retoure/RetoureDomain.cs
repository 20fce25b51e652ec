/*
 * Holds the selections of a Retoure booking: Auftrag, article, return reason, condition, comments
 * and location. It also owns the service requests that load articles and post, delete or reset
 * Retoure data. Each setter raises its event only for a non-null value, and the controller
 * listening to these events decides the next page. Setting a non-null LagerPlatz is the final step
 * and posts the booking, so Auftrag, ReturnReason and ArtikelZustand must be set by then.
 * ResetAfterBuchung clears everything except the Auftrag and the current Retoure so the next
 * article can be booked in the same Retoure.
 */
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using CYLATRO.WMS.MobileApp.Service.Requests.Retoure;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Retoure
{
    using Artikel = CYLATRO.WMS.MobileApp.Model.Artikel.Artikel;
    using Retoure = CYLATRO.WMS.MobileApp.Model.Auftrag.Retoure;

    public class RetoureDomain : DomainModel, IRetoureDomain
    {
        private Auftrag _auftrag;
        private Artikel _artikel;
        private ReturnReason _returnReason;
        private Zustand _artikelZustand;
        private WarenLagerPlatz _lagerPlatz;

        public event Action OnAuftragSelected;
        public event Action OnArtikelSelected;
        public event Action OnReturnReasonSelected;
        public event Action OnZustandSelected;

        /// <summary>
        /// Key of this Retoure becomes RetoureId in the next booking, or 0 when it is null.
        /// </summary>
        public Retoure Retoure { get; set; }



        public Auftrag Auftrag
        {
            get => _auftrag;
            set
            {
                Set(ref _auftrag, value);

                // Any Auftrag change, including setting null, detaches the current Retoure, since
                // it belongs to the previous Auftrag.
                Retoure = null;

                if (value != null)
                {
                    // Both article requests get the key before the event fires, so the article
                    // page opened by the handler queries the new Auftrag.
                    GetAllArtikelFromAuftragServiceRequest.AuftragId = value.Key;
                    GetAllArtikelFromAuftragByKeywordServiceRequest.AuftragId = value.Key;
                    OnAuftragSelected?.Invoke();
                }
            }
        }

        public Artikel Artikel
        {
            get => _artikel;

            set
            {
                Set(ref _artikel, value);

                if (value != null)
                    OnArtikelSelected?.Invoke();
            }
        }

        public Zustand ArtikelZustand
        {
            get => _artikelZustand;
            set
            {
                Set(ref _artikelZustand, value);

                if (value != null)
                {
                    OnZustandSelected?.Invoke();
                }
            }
        }

        public ReturnReason ReturnReason
        {
            get => _returnReason;
            set
            {
                Set(ref _returnReason, value);
                if (value != null)
                    OnReturnReasonSelected?.Invoke();
            }
        }


        public WarenBuchungArtikelInfoWithSeriennummer ArtikelInfo { get; set; }

        public string Comment { get; set; }

        public IGetAllArtikelFromAuftragServiceRequest GetAllArtikelFromAuftragServiceRequest { get; }
        public IGetAllArtikelFromAuftragByKeywordServiceRequest GetAllArtikelFromAuftragByKeywordServiceRequest { get; }

        public WarenLagerPlatz LagerPlatz
        {
            get => _lagerPlatz;
            set
            {
                Set(ref _lagerPlatz, value);
                // Posts immediately on any non-null location, including one with key 0. Null, as
                // set by ResetAfterBuchung, posts nothing.
                if (value != null)
                    PerformRetoure();
            }
        }

        public string ReturnReasonComment { get; set; }
        public string ZustandComment { get; set; }
        public IRetoureServiceRequest RetoureServiceRequest { get; }

        public IDeleteRetoureServiceRequest DeleteRetoureServiceRequest { get; }
        public IResetRetoureServiceRequest ResetRetoureServiceRequest { get; }

        public RetoureDomain(IGetAllArtikelFromAuftragServiceRequest getAllArtikelFromAuftragServiceRequest,
                             IGetAllArtikelFromAuftragByKeywordServiceRequest getAllArtikelFromAuftragByKeywordServiceRequest,
                             IRetoureServiceRequest retoureServiceRequest,
                             IDeleteRetoureServiceRequest deleteRetoureServiceRequest,
                             IResetRetoureServiceRequest resetRetoureServiceRequest)
        {
            GetAllArtikelFromAuftragServiceRequest = getAllArtikelFromAuftragServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelFromAuftragServiceRequest));
            GetAllArtikelFromAuftragByKeywordServiceRequest = getAllArtikelFromAuftragByKeywordServiceRequest ?? throw new ArgumentNullException(nameof(getAllArtikelFromAuftragByKeywordServiceRequest));
            RetoureServiceRequest = retoureServiceRequest ?? throw new ArgumentNullException(nameof(retoureServiceRequest));
            DeleteRetoureServiceRequest = deleteRetoureServiceRequest ?? throw new ArgumentNullException(nameof(deleteRetoureServiceRequest));
            ResetRetoureServiceRequest = resetRetoureServiceRequest ?? throw new ArgumentNullException(nameof(resetRetoureServiceRequest));
        }

        /// <summary>
        /// All selections are set to null, which raises no events and does not post again. Auftrag
        /// stays, so the next booking goes to the same order. Auftrag must be non-null, because the
        /// returned Retoure is added to its children when not already present.
        /// </summary>
        public void ResetAfterBuchung(Retoure retoure)
        {
            Artikel = null;
            ArtikelInfo = null;
            ArtikelZustand = null;
            ReturnReason = null;
            LagerPlatz = null;
            Comment = null;
            ReturnReasonComment = null;
            ZustandComment = null;
            if (!Equals(Retoure, retoure))
            {
                Retoure = retoure;
            }

            if (!Auftrag.Children.Contains(retoure))
                Auftrag.Children.Add(retoure);

            RetoureServiceRequest.Reset();
        }

        private void PerformRetoure()
        {
            // WarenBuchung is built from the current selections at posting time, so any selection
            // changed after this point is not included in this booking.
            RetoureServiceRequest.WarenBuchung = CreateWarenBuchung();
            RetoureServiceRequest.WarenLagerPlatz = LagerPlatz;
            RetoureServiceRequest.Auftrag = Auftrag.Key;
            // Each new booking first goes out with warnings not ignored. The controller's
            // PostAnyway resends it with warnings ignored.
            RetoureServiceRequest.IgnoreWarnings = false;
            RetoureServiceRequest.Refresh();
        }

        /// <summary>
        /// ArtikelZustand, ReturnReason and Auftrag are dereferenced, so all three must be set.
        /// Null comments are sent as empty strings, and a missing Retoure is sent as RetoureId 0.
        /// </summary>
        private WarenBuchungRetoure CreateWarenBuchung()
        {
            var warenBuchungArtikel = new WarenBuchungRetoure
            {
                ArtikelInfo = ArtikelInfo,
                GrundKommentar = ReturnReasonComment ?? string.Empty,
                ZustandKommentar = ZustandComment ?? string.Empty,
                Kommentar = Comment ?? string.Empty,
                ArtikelZustandId = ArtikelZustand.Key,
                GrundId = ReturnReason.Key,
                RetoureId = Retoure?.Key ?? 0,
                AuftragId = Auftrag.Key
            };

            return warenBuchungArtikel;
        }

        /// <summary>
        /// Only sets the key and starts the request. The outcome arrives through the request's
        /// events in the controller.
        /// </summary>
        public void DeleteRetourePos(int retourePosKey)
        {
            DeleteRetoureServiceRequest.RetourePosKey = retourePosKey;
            DeleteRetoureServiceRequest.Refresh();
        }

        public void ResetRetoureStatus(int retoureKey)
        {
            ResetRetoureServiceRequest.RetoureKey = retoureKey;
            ResetRetoureServiceRequest.Refresh();
        }

        /// <summary>
        /// Writes the reason and condition fields directly, so neither raises its event. Artikel is
        /// assigned last, so its event sees the new state. For example, with a grund passed, the
        /// condition is null and the controller opens the condition page instead of the reason
        /// page.
        /// </summary>
        public void SetArtikelAttribute(ArtikelWithRetourenStatus selectedArtikel, Retoure retoure = null, ReturnReason grund = null)
        {
            _returnReason = grund;
            _artikelZustand = null;
            Retoure = retoure;

            Artikel = selectedArtikel;
        }
    }
}
