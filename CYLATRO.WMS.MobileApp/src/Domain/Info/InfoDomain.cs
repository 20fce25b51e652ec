using System;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Domain.Info
{
    /// <summary>
    /// Holds the current article, box and bin selection and fills the service requests from it.
    /// Each operation sets the request inputs first and only then calls Refresh.
    /// </summary>
    public class InfoDomain : DomainModel, IInfoDomain, ITeilmengenZuschnittDomain
    {
        public InfoDomain(IChangeVorgabeplatzServiceRequest changeVorgabeplatzServiceRequest,
                          IDeleteVorgabeplatzServiceRequest deleteVorgabeplatzServiceRequest,
                          IChangeArtikelDetails changeArtikelDetailServiceRequest,
                          ICreateSingleInventurServiceRequest createInventurServiceRequest,
                          IAddArtikelImageServiceRequest addArtikelImageServiceRequest,
                          IBoxenTauschenServiceRequest boxenTauschenServiceRequest,
                          ITeilmengenZuschnittServiceRequest teilmengenZuschnittServiceRequest)
        {
            // Every service request is required; a null argument fails here instead of at the
            // first operation.
            this.ChangeVorgabeplatzServiceRequest =
                changeVorgabeplatzServiceRequest
                ?? throw new ArgumentNullException(nameof(changeVorgabeplatzServiceRequest));
            this.DeleteVorgabeplatzServiceRequest =
                deleteVorgabeplatzServiceRequest
                ?? throw new ArgumentNullException(nameof(deleteVorgabeplatzServiceRequest));
            ChangeArtikelDetailServiceRequest =
                changeArtikelDetailServiceRequest
                ?? throw new ArgumentNullException(nameof(changeArtikelDetailServiceRequest));
            CreateInventurServiceRequest =
                createInventurServiceRequest
                ?? throw new ArgumentNullException(nameof(createInventurServiceRequest));
            AddArtikelImageServiceRequest =
                addArtikelImageServiceRequest
                ?? throw new ArgumentNullException(nameof(addArtikelImageServiceRequest));
            BoxenTauschenServiceRequest =
                boxenTauschenServiceRequest
                ?? throw new ArgumentNullException(nameof(boxenTauschenServiceRequest));
            TeilmengenZuschnittServiceRequest =
                teilmengenZuschnittServiceRequest
                ?? throw new ArgumentNullException(nameof(teilmengenZuschnittServiceRequest));
        }

        private Artikel _artikel;
        public Artikel Artikel
        {
            get => this._artikel;
            // Setting the article always fires OnArtikelSelected, even when the same or a null
            // article is assigned.
            set
            {
                this._artikel = value;
                this.OnArtikelSelected?.Invoke();
            }
        }

        public ArtikelAufWarenLagerPlatzItem ArtikelAufPlatz { get; private set; }

        /// <summary>
        /// Request for set vorgabe lagerplatz to an artikelnummer
        /// </summary>
        public IChangeVorgabeplatzServiceRequest ChangeVorgabeplatzServiceRequest { get; }

        /// <summary>
        /// Gibt Request zurück um Vorgabeplatz zu löschen
        /// </summary>
        public IDeleteVorgabeplatzServiceRequest DeleteVorgabeplatzServiceRequest { get; }

        /// <summary>
        /// Gibt Request zurück um Artikel Détails zu ändern
        /// </summary>
        public IChangeArtikelDetails ChangeArtikelDetailServiceRequest { get; }

        /// <summary>
        /// Request to create a single inventur.
        /// </summary>
        public ICreateSingleInventurServiceRequest CreateInventurServiceRequest { get; }

        /// <summary>
        /// Request to add the artikel image
        /// </summary>
        public IAddArtikelImageServiceRequest AddArtikelImageServiceRequest { get; }

        /// <summary>
        /// Request to swap boxes.
        /// </summary>
        public IBoxenTauschenServiceRequest BoxenTauschenServiceRequest { get; }

        /// <summary>
        /// Request to phase out a subset of an artikel
        /// </summary>
        public ITeilmengenZuschnittServiceRequest TeilmengenZuschnittServiceRequest { get; }

        /// <summary>
        /// Callback, wenn ein Artikel ausgewählt wurde.
        /// </summary>
        public Action OnArtikelSelected { get; set; }

        /// <summary>
        /// Callback, wenn eine Box ausgewählt wurde.
        /// </summary>
        public Action OnBoxSelected { get; set; }

        /// <summary>
        /// Callback, wenn ein Lagerplatz ausgewählt wurde.
        /// </summary>
        public Action OnLagerplatzSelected { get; set; }

        private BoxPlatz _boxPlatz;
        public BoxPlatz BoxPlatz
        {
            get => this._boxPlatz;
            // Every assignment fires OnBoxSelected, including null or the box already selected.
            set
            {
                this._boxPlatz = value;
                this.OnBoxSelected?.Invoke();
            }
        }

        private WarenLagerPlatz _lagerplatz;
        public WarenLagerPlatz Lagerplatz
        {
            get => this._lagerplatz;
            // Every assignment through this setter fires OnLagerplatzSelected; SetArtikelAufPlatz
            // writes the field directly so no event is raised there.
            set
            {
                this._lagerplatz = value;
                this.OnLagerplatzSelected?.Invoke();
            }
        }

        /// <summary>
        /// callback when image from device is added to article
        /// </summary>
        public Action<FileImage> OnChangeArtikelImage { get; set; }

        /// <summary>
        /// Calback when artikel informations has to be changed.
        /// </summary>
        public Action<ArtikelDetail> OnChangeArtikelDetailRequested { get; set; }

        /// <summary>
        /// Callback when box has to be swaped.
        /// </summary>
        public Action<BoxPlatzAllInfo> OnOpenSwapBox { get; set; }

        /// <summary>
        /// Callback when box to swaped was selected.
        /// </summary>
        public Action<BoxPlatzAllInfo, BoxPlatzAllInfo> OnSwapedBoxSelected { get; set; }

        /// <summary>
        /// Method to create an inventur
        /// </summary>
        /// <param name="platz"></param>
        public void CreateInventur(WarenLagerPlatz platz)
        {
            // Throws if platz is null; the key must be set before Refresh so the request reads the
            // new bin.
            CreateInventurServiceRequest.LagerplatzKey = platz.Key;
            CreateInventurServiceRequest.Refresh();
        }

        public void AddArtikelImage(FileImage image)
        {
            // Needs an article to be selected, otherwise this.Artikel is null and reading Key
            // throws.
            this.AddArtikelImageServiceRequest.ArtikelId = this.Artikel.Key;
            this.AddArtikelImageServiceRequest.Image = image;
            this.AddArtikelImageServiceRequest.Refresh();
        }

        /// <summary>
        /// if the user takes an artikel image from device this method will trigger an event
        /// </summary>
        public void ChangeArtikelImage(FileImage image)
        {
            // Only raises the event; uploading the image is done separately by AddArtikelImage.
            this.OnChangeArtikelImage?.Invoke(image);
        }

        public void OpenSwapBox(BoxPlatzAllInfo selectedBox)
        {
            this.OnOpenSwapBox?.Invoke(selectedBox);
        }

        public void SwapedBoxSelected(BoxPlatzAllInfo firstBox, BoxPlatzAllInfo secondBox)
        {
            this.OnSwapedBoxSelected?.Invoke(firstBox, secondBox);
        }

        public void SwapBoxes(BoxPlatz firstBox, BoxPlatz secondBox)
        {
            // Both keys are written before Refresh so the request never runs with one box from an
            // earlier swap. Neither box may be null.
            this.BoxenTauschenServiceRequest.FirstBoxId = firstBox.Key;
            this.BoxenTauschenServiceRequest.SecondBoxId = secondBox.Key;
            this.BoxenTauschenServiceRequest.Refresh();
        }

        public void ShowArtikelInBox(BoxPlatz selectedBox)
        {
            // Goes through the property so OnBoxSelected fires and listeners show the box content.
            this.BoxPlatz = selectedBox;
        }

        /// <summary>
        /// Stores the article-on-bin pair together with its bin without raising
        /// OnLagerplatzSelected.
        /// </summary>
        public void SetArtikelAufPlatz(ArtikelAufWarenLagerPlatzItem artikelAufPlatz, WarenLagerPlatz lagerPlatz)
        {
            ArtikelAufPlatz = artikelAufPlatz;
            // Writes the backing field on purpose so listeners of OnLagerplatzSelected are not
            // triggered.
            _lagerplatz = lagerPlatz;
        }

        /// <summary>
        /// Phase out a subset of an artikel on the current lagerplatz.
        /// </summary>
        /// <param name="zuschnitt"></param>
        public void TeilmengeZuschneiden(SubsetSplit zuschnitt)
        {
            // Uses the current Lagerplatz, which must be set beforehand through the property or
            // SetArtikelAufPlatz; a null bin throws here.
            this.TeilmengenZuschnittServiceRequest.LagerPlatzId = this.Lagerplatz.Key;
            this.TeilmengenZuschnittServiceRequest.Zuschnitt = zuschnitt;
            this.TeilmengenZuschnittServiceRequest.Refresh();
        }
    }
}
