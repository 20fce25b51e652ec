namespace CYLATRO.WMS.MobileApp.Domain.Umlagerung
{
    using System;
    using System.Linq;
    using CYLATRO.MobileApp.Shared.Core.Localization;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Model.AutoStore;
    using CYLATRO.WMS.MobileApp.Model.Result;
    using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
    using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

    /// <summary>
    /// Describes a umlagerung domain model class.
    /// </summary>
    /// <typeparam name="TArtikelInfo">A type of Artikel Info.</typeparam>
    public class Umlagerung<TArtikelInfo> : ArtikelListDomain<ArtikelAufPlatzMitMhdChargen, TArtikelInfo>, IUmlagerung<TArtikelInfo>
        where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        /// <summary>
        /// Only one of the two bookings is built per transfer. KompletterPlatzEnabled picks which
        /// one.
        /// </summary>
        private SammelWarenBuchung _sammelWarenBuchung;
        private string _comment;
        private Model.WarenLagerPlatz.WarenLagerPlatz _quellLagerPlatz;
        private Model.WarenLagerPlatz.WarenLagerPlatz _zielLagerPlatz;
        private bool _kompletterPlatzEnabled;
        private PlatzWarenBuchung _currentPlatzWarenBuchung;

        /// <summary>
        /// Initializes a new instance of the <see cref="Umlagerung{TArtikelInfo}" /> class.
        /// </summary>
        /// <param name="localizationProvider">An instance of ILocalizationProvider interface.</param>
        /// <param name="umlagerungServiceRequest">An instance of umlagerung service request class.</param>
        /// <param name="platzUmlagerungServiceRequest">An instance of platz umlagerung service request class.</param>
        /// <exception cref="ArgumentNullException">Indicates any argument subscribed to the constructor as null.</exception>
        public Umlagerung(ILocalizationProvider localizationProvider, IUmlagerungServiceRequest umlagerungServiceRequest, IPlatzUmlagerungServiceRequest platzUmlagerungServiceRequest)
            : base(localizationProvider)
        {
            this.UmlagerungServiceRequest = umlagerungServiceRequest ?? throw new ArgumentNullException(nameof(umlagerungServiceRequest));
            // This is the only subscription the constructor makes, and Dispose removes it. Results
            // of the whole-location request are not handled here.
            this.UmlagerungServiceRequest.OnSucceeded += this.UmlagerungServiceRequest_OnSucceeded;
            this.PlatzUmlagerungServiceRequest = platzUmlagerungServiceRequest ?? throw new ArgumentNullException(nameof(platzUmlagerungServiceRequest));
        }

        /// <summary>
        /// Provides an event that indicates the quellLagerPlatz was selected.
        /// </summary>
        public event Action OnQuellLagerPlatzSelected;

        /// <summary>
        /// Provides an event that indicates the user requests the komletten platz.
        /// </summary>
        public event Action OnKompletterPlatzSelected;

        /// <summary>
        /// Provides an event that indicates that quell platz has become empty.
        /// </summary>
        public event Action OnArtikelAufQuellPlatzEmpty;

        /// <summary>
        /// Gets an instance of umlagerung service request class.
        /// </summary>
        public IUmlagerungServiceRequest UmlagerungServiceRequest { get; }

        /// <summary>
        /// Gets an instance of platz umlagerung service request class.
        /// </summary>
        public IPlatzUmlagerungServiceRequest PlatzUmlagerungServiceRequest { get; }

        /// <inheritdoc />
        public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }

        /// <summary>
        /// Gets or sets an instance of Warenlagerplatz class.
        /// </summary>
        public Model.WarenLagerPlatz.WarenLagerPlatz QuellLagerPlatz
        {
            get => this._quellLagerPlatz;

            set
            {
                // Setting null clears the field without raising the event. Only a non-null value
                // moves the flow to the next step.
                this.Set(ref this._quellLagerPlatz, value);
                if (value != null)
                {
                    this.OnQuellLagerPlatzSelected?.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets or sets an instance of Warenlagerplatz class.
        /// </summary>
        public Model.WarenLagerPlatz.WarenLagerPlatz ZielLagerPlatz
        {
            get => this._zielLagerPlatz;

            set
            {
                // Assigning a non-null target starts the transfer at once. This setter is
                // therefore the trigger for the booking.
                this.Set(ref this._zielLagerPlatz, value);
                if (value != null)
                {
                    this.PerformUmlagerung();
                }
            }
        }

        /// <summary>
        /// Gets or sets the comment for Umlagerung.
        /// </summary>
        public string Comment
        {
            get => this._comment;
            set => this.Set(ref this._comment, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the description to be performed on an entire platz or individual positions.
        /// </summary>
        public bool KompletterPlatzEnabled
        {
            get => this._kompletterPlatzEnabled;
            set => this.Set(ref this._kompletterPlatzEnabled, value);
        }

        /// <summary>
        /// Gets or sets an instance of SammelWarenBuchung class.
        /// </summary>
        public SammelWarenBuchung CurrentSammelWarenBuchung
        {
            get => this._sammelWarenBuchung;
            set => this.Set(ref this._sammelWarenBuchung, value);
        }

        /// <summary>
        /// Gets or sets an instance of PlatzWarenBuchung class.
        /// </summary>
        public PlatzWarenBuchung CurrentPlatzWarenBuchung
        {
            get => this._currentPlatzWarenBuchung;
            set => this.Set(ref this._currentPlatzWarenBuchung, value);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (this.UmlagerungServiceRequest != null)
            {
                this.UmlagerungServiceRequest.OnSucceeded -= this.UmlagerungServiceRequest_OnSucceeded;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Performs Umlagerung.
        /// </summary>
        private void PerformUmlagerung()
        {
            if (this.KompletterPlatzEnabled)
            {
                this.PerformPlatzWarenBuchung();
            }
            else
            {
                this.PerformSammelWarenBuchung();
            }
        }

        private void PerformPlatzWarenBuchung()
        {
            var quellLagerPlatz = this.QuellLagerPlatz;
            var zielLagerPlatz = this.ZielLagerPlatz;

            if (quellLagerPlatz == null || zielLagerPlatz == null)
            {
                return;
            }

            this.CreatePlatzWarenBuchung();

            this.PlatzUmlagerungServiceRequest.PlatzWarenBuchung = this.CurrentPlatzWarenBuchung;
            this.PlatzUmlagerungServiceRequest.QuellplatzKey = quellLagerPlatz.Key;
            this.PlatzUmlagerungServiceRequest.Zielplatz = zielLagerPlatz;
            // Each new attempt starts with warnings enforced. A retry that ignores them has to set
            // this flag again.
            this.PlatzUmlagerungServiceRequest.IgnoreWarnings = false;
            this.PlatzUmlagerungServiceRequest.Refresh();
        }

        /// <summary>
        /// Creates an instance of the CurrentPlatzWarenBuchung class.
        /// </summary>
        private void CreatePlatzWarenBuchung()
        {
            this.CurrentPlatzWarenBuchung = new PlatzWarenBuchung
            {
                Kommentar = this.Comment,
                AutoStoreWarenBuchung = this.AutoStoreWarenBuchung,
            };
        }

        /// <summary>
        /// Performs sammelwarenbuchung.
        /// </summary>
        private void PerformSammelWarenBuchung()
        {
            var quellLagerPlatz = this.QuellLagerPlatz;
            var zielLagerPlatz = this.ZielLagerPlatz;

            if (quellLagerPlatz == null || zielLagerPlatz == null)
            {
                return;
            }

            this.CreateSammelWarenBuchung();

            this.UmlagerungServiceRequest.SammelWarenBuchung = this.CurrentSammelWarenBuchung;
            this.UmlagerungServiceRequest.QuellplatzKey = quellLagerPlatz.Key;
            this.UmlagerungServiceRequest.Zielplatz = zielLagerPlatz;
            this.UmlagerungServiceRequest.IgnoreWarnings = false;
            this.UmlagerungServiceRequest.Refresh();
        }

        /// <summary>
        /// Creates an instance of the CurrentSammelWarenBuchung class.
        /// </summary>
        private void CreateSammelWarenBuchung()
        {
            this.CurrentSammelWarenBuchung = new SammelWarenBuchung
            {
                Artikel = this.Artikel.Select(a => (WarenBuchungArtikelInfoWithArtikelKey)a.ArtikelInfo).ToList(),
                Kommentar = this.Comment,
                AutoStoreWarenBuchung = this.AutoStoreWarenBuchung,
            };
        }

        private void UmlagerungServiceRequest_OnSucceeded()
        {
            EinlagerungResult einlagerungsResult = this.UmlagerungServiceRequest.Result;

            if (einlagerungsResult == null)
            {
                return;
            }

            // Everything fine -> no errors, no more work here
            if (einlagerungsResult.FehlerBeiArtikelEingabe?.Count == 0)
            {
                return;
            }

            // Error texts are set first, then successful articles are removed, so only failed
            // articles stay for a retry.
            this.SetErrorTextToArticlesWithErrors(einlagerungsResult.FehlerBeiArtikelEingabe);

            this.DeleteArticlesWithEinlagerungSuccessful(einlagerungsResult.ErfolgreichGebucht);
        }

        /// <inheritdoc />
        public override void SetFirstArtikel(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel)
        {
            // Picking a single article switches the transfer back to item mode.
            this.KompletterPlatzEnabled = false;
            base.SetFirstArtikel(buchungArtikel);
        }

        /// <summary>
        /// Sets an automatically selected autoStore destination location for <see cref="IUmlagerung{TArtikelInfo}"/>.
        /// </summary>
        /// <param name="portId">The portId of the AutoStoreAccessPoint.</param>
        /// <param name="bin">An instance of the AutoStoreBin class that has been suggested by AutoStore.</param>
        public virtual void SetAutoStoreZielLagerPlatz(int portId, AutoStoreBin bin)
        {
            // The bin is opened for receiving. Close options start without content and are filled
            // in by SetAutoStoreZielBinContent.
            this.AutoStoreWarenBuchung = new AutoStoreWarenBuchung
            {
                PortId = portId,
                BinId = bin.BinId,
                CloseBinOptions = new AutoStoreCloseBinOptions(),
                NextBinOptions = new AutoStoreRequestBinOptions
                {
                    Purpose = AutoStoreRequestBinPurpose.Einlagerung,
                },
            };

            // Setting this starts a booking right away, before the bin content is known.
            this.ZielLagerPlatz = bin.WarenLagerPlatz;
        }

        /// <inheritdoc />
        public void SetAutoStoreZielBinContent(AutoStoreBinContent content)
        {
            // This throws when no AutoStore target was set first. The booking is then run again
            // with the bin content.
            this.AutoStoreWarenBuchung.CloseBinOptions.Content = content;
            this.PerformUmlagerung();
        }

        /// <summary>
        /// Resets umlagerung after performing it.
        /// </summary>
        /// <param name="resetQuellLagerPlatz">Determines if the QuellLagerPlatz should be cleared.</param>
        public void ResetAfterUmlagerung(bool resetQuellLagerPlatz)
        {
            if (resetQuellLagerPlatz)
            {
                // Clearing the source is optional so the user can keep moving items off the same
                // location.
                this.QuellLagerPlatz = null;
            }

            // Assigned null, so this does not start a transfer.
            this.ZielLagerPlatz = null;
            this.UmlagerungServiceRequest.Reset();
            this.Comment = null;
            this.KompletterPlatzEnabled = false;
            this.CurrentSammelWarenBuchung = null;
            this.CurrentPlatzWarenBuchung = null;
            this.AutoStoreWarenBuchung = null;
        }

        /// <summary>
        /// Sets quellPlatz value needed for umlagern.
        /// </summary>
        /// <param name="buchungArtikel">An instance of the warenBuchungArtikel using which quell platz should be set.</param>
        /// <param name="warenLagerPlatz">An instance of warenLagerPlatz class.</param>
        public void SetQuellLagerplatz(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, TArtikelInfo> buchungArtikel, Model.WarenLagerPlatz.WarenLagerPlatz warenLagerPlatz)
        {
            // The backing field is written directly to skip OnQuellLagerPlatzSelected, because the
            // article is already known.
            this._quellLagerPlatz = warenLagerPlatz;
            this.SetFirstArtikel(buchungArtikel);
        }

        /// <summary>
        /// Clears artikel.
        /// </summary>
        public void KompletterPlatz()
        {
            // Single articles are dropped. A whole-location transfer sends no article list.
            this.Artikel.Clear();
            this.KompletterPlatzEnabled = true;
            this.OnKompletterPlatzSelected?.Invoke();
        }

        /// <summary>
        /// Move the entire location directly to the selected location.
        /// </summary>
        /// <param name="zielLagerPlatz">An instance of warenLagerPlatz class.</param>
        public void KomplettenPlatzDirektAufZielPlatzUmlagern(Model.WarenLagerPlatz.WarenLagerPlatz zielLagerPlatz)
        {
            this.Artikel.Clear();
            this.KompletterPlatzEnabled = true;
            // The order matters: the mode flag has to be set before the target, because assigning
            // the target starts the booking.
            this.ZielLagerPlatz = zielLagerPlatz;
        }

        /// <summary>
        /// Indicates that user emptied quell platz.
        /// </summary>
        public void ArtikelAufQuellPlatzEmpty()
        {
            this.OnArtikelAufQuellPlatzEmpty?.Invoke();
        }
    }
}
