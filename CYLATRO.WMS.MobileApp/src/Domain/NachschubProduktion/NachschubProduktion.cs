/*
 * Holds the selections of a production replenishment: picklist, target area, box and the article
 * booking. Most setters raise an Action callback so the owner can react to each step.
 * LagerplatzBestaetigt copies the current selection into the service request and starts it. The
 * area checks filter positions and boxes against SelectedBereich.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;

namespace CYLATRO.WMS.MobileApp.Domain.NachschubProduktion {
    public sealed class NachschubProduktion : DomainModel, INachschubProduktion, ISubsetPickInfo {
        private WarenBuchungArtikel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo> _buchungArtikel;

        private NachschubSearchResult _pickliste;
        private BoxForNachschubProduktion _selectedBox;
        private BereichForNachschubProduktion _selectedBereich;

        public NachschubProduktion(INachschubProduktionServiceRequest nachschubProduktionServiceRequest) {
            NachschubProduktionServiceRequest = nachschubProduktionServiceRequest ?? throw new ArgumentNullException(nameof(nachschubProduktionServiceRequest));
        }

        public INachschubProduktionServiceRequest NachschubProduktionServiceRequest { get; }

        /// <summary>
        /// Pickliste, SelectedBox and BuchungArtikel raise their callback only for non-null values.
        /// </summary>
        public Action OnPicklisteSelected { get; set; }

        public Action OnBereichSelected { get; set; }

        public Action OnBoxSelected { get; set; }

        public Action OnArtikelSelected { get; set; }

        public Action OnBestaetigtCancelled { get; set; }
        public List<NachschubProduktionArtikel> Positionen { get; set; }

        public NachschubSearchResult Pickliste {
            get => _pickliste;
            set {
                _pickliste = value;
                if (value != null)
                    OnPicklisteSelected?.Invoke();
            }
        }

        public BereichForNachschubProduktion SelectedBereich {
            get => _selectedBereich;
            set {
                _selectedBereich = value;
                // Unlike the other setters, this one also fires when the area is cleared to null.
                OnBereichSelected?.Invoke();
            }
        }

        public BoxForNachschubProduktion SelectedBox {
            get => _selectedBox;
            set {
                _selectedBox = value;
                if (value != null)
                    OnBoxSelected?.Invoke();
            }
        }

        public WarenBuchungArtikel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo> BuchungArtikel {
            get => _buchungArtikel;
            set {
                _buchungArtikel = value;
                if (value != null)
                    OnArtikelSelected?.Invoke();
            }
        }

        /// <summary>
        /// These keys and the subset values below require BuchungArtikel to be set; otherwise
        /// reading them throws.
        /// </summary>
        public int ArtikelKey => BuchungArtikel.Artikel.Key;

        public int WarenLagerPlatzKey => BuchungArtikel.Artikel.WarenLagerPlatzKey;
        public int PicklistenPosKey => BuchungArtikel.Artikel.PositionKey;

        public string SelectedSubsetNumber => _buchungArtikel.ArtikelInfo.SubsetNumber;
        public string SelectedSubsetDimension => _buchungArtikel.ArtikelInfo.SubsetDimensionen;
        public decimal PickAnzahl => _buchungArtikel.ArtikelInfo.Stueckzahl;

        /// <summary>
        /// Re-raises the article callback without changing BuchungArtikel.
        /// </summary>
        public void KompletteBoxUmlagern() {
            OnArtikelSelected?.Invoke();
        }

        public void LagerplatzBestaetigt(string lagerplatz) {
            var info = BuchungArtikel?.ArtikelInfo;
            // Copies the picklist position key into the info before it is sent.
            if (info != null)
                info.PositionKey = BuchungArtikel.Artikel.PositionKey;
            NachschubProduktionServiceRequest.ArtikelInfo = info;
            // Pickliste must be set here; SelectedBox is optional and sends 0 when absent.
            NachschubProduktionServiceRequest.Typ = Pickliste.ResultTyp;
            NachschubProduktionServiceRequest.Key = Pickliste.Key;
            NachschubProduktionServiceRequest.BoxId = SelectedBox?.Key ?? 0;
            NachschubProduktionServiceRequest.ZielWarelagerPlatz = lagerplatz;
            NachschubProduktionServiceRequest.Refresh();
        }

        public void BestaetigtCancelled() {
            // Clearing to null does not raise OnArtikelSelected, because that setter skips null;
            // only the cancel callback fires.
            BuchungArtikel = null;
            OnBestaetigtCancelled?.Invoke();
        }

        public bool ContainsToSelectedBereich(NachschubProduktionArtikel position) {
            return IsSelectedBereich(position.Zielbereich);
        }

        public bool ContainsToSelectedBereich(BoxForNachschubProduktion box) {
            // A box matches when any one of its target areas matches.
            return box.Zielbereich.Any(IsSelectedBereich);
        }

        public bool IsSelectedBereich(NachschubZielbereich zielbereich) {
            var value = SelectedBereich;

            // With no area selected, every position and box matches. When the selected type is
            // below Workbench, only the area keys are compared.
            if (value == null)
                return true;

            // The area key must always match; workplace and location keys are compared only when
            // the selected area's type is at least Workbench or WarenLagerPlatz, so the enum
            // order defines how specific a match must be.
            return zielbereich.ZielLagerBereichKey == value.BereichKey
                   && (value.BereichType < NachschubBereichType.Workbench || zielbereich.ZielArbeitsPlatzKey == value.ArbeitsPlatzKey)
                   && (value.BereichType < NachschubBereichType.WarenLagerPlatz || zielbereich.ZielLagerPlatzKey == value.LagerPlatzKey);
        }
    }
}
