/*
 * Runs a stock move in two stages: goods go from a source bin onto an intermediate bin
 * (`UmlagerungsPlatz`), and from there to a target bin or, as a whole bin, into another warehouse.
 * The selected bins are held here, while each stage is handed to one of three injected
 * collaborators: the move onto the intermediate bin, the move onto the target bin, and a service
 * request for whole-bin moves into a warehouse. Every method that starts a move first calls
 * `Reset` on all three collaborators, then passes them the source, content and target. Assigning a
 * non-null intermediate or source bin raises an event so that listeners can move the flow on.
 */
using System;

using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class SammelUmlagerung : DomainModel, ISammelUmlagerung
    {
        #region Private members

        /// <summary>
        /// Serves as the target of the first stage, and as the source of the second stage and of
        /// whole-bin warehouse moves.
        /// </summary>
        private WarenLagerPlatzWithMenge _umlagerungsplatz;
        /// <summary>
        /// Source bin for the first stage; `ResetAfterUmlagerungAufZielPlatz(true)` and
        /// `ArtikelAufUmlagerungsPlatzEmpty` clear it through the field, which bypasses `Set`.
        /// </summary>
        private Model.WarenLagerPlatz.WarenLagerPlatz _quellLagerPlatz;
        private Model.WarenLagerPlatz.WarenLagerPlatz _zielLagerPlatz;

        #endregion

        /// <summary>
        /// All three collaborators are required; a null argument throws `ArgumentNullException`.
        /// </summary>
        public SammelUmlagerung(
            IUmlagerungAufUmlagerungsPlatz umlagerungAufUmlagerungsPlatz,
            IUmlagerungAufZielPlatz umlagerungAufZielPlatz,
            IPlatzInLagerUmlagerungServiceRequest platzInLagerUmlagerungServiceRequest)
        {
            this.UmlagerungAufUmlagerungsPlatz = umlagerungAufUmlagerungsPlatz ??
                                                 throw new ArgumentNullException(nameof(umlagerungAufUmlagerungsPlatz));
            this.UmlagerungAufZielPlatz =
                umlagerungAufZielPlatz ?? throw new ArgumentNullException(nameof(umlagerungAufZielPlatz));
            this.PlatzInLagerUmlagerungServiceRequest = platzInLagerUmlagerungServiceRequest ??
                                                        throw new ArgumentNullException(
                                                            nameof(platzInLagerUmlagerungServiceRequest));
        }

        #region Events

        public event Action OnUmlagerungsPlatzSelected;
        public event Action OnQuellPlatzSelected;
        public event Action OnZielPlatzRequested;
        public event Action OnAnderesLagerRequested;
        public event Action OnArtikelAufUmlagerungsPlatzEmpty;

        #endregion

        public UmlagerungsWarenLager ZielLager { get; set; }
        public IUmlagerungAufUmlagerungsPlatz UmlagerungAufUmlagerungsPlatz { get; }
        public IUmlagerungAufZielPlatz UmlagerungAufZielPlatz { get; }
        public IPlatzInLagerUmlagerungServiceRequest PlatzInLagerUmlagerungServiceRequest { get; }
        public LagerWarenBuchung CurrentLagerWarenBuchung { get; set; }

        public WarenLagerPlatzWithMenge UmlagerungsPlatz
        {
            get => this._umlagerungsplatz;
            set
            {
                this.Set(ref this._umlagerungsplatz, value);
                // The event fires on every non-null assignment, even when the same bin is assigned
                // again, but never when the value is cleared to null.
                if (value != null)
                    this.OnUmlagerungsPlatzSelected?.Invoke();
            }
        }

        public Model.WarenLagerPlatz.WarenLagerPlatz QuellLagerPlatz
        {
            get => this._quellLagerPlatz;
            set
            {
                this.Set(ref this._quellLagerPlatz, value);
                if (value != null)
                    this.OnQuellPlatzSelected?.Invoke();
            }
        }

        public Model.WarenLagerPlatz.WarenLagerPlatz ZielLagerPlatz
        {
            get => this._zielLagerPlatz;
            set
            {
                this.Set(ref this._zielLagerPlatz, value);
                ((Umlagerung.IUmlagerung<WarenBuchungArtikelInfoWithArtikelKey>)
                    this.UmlagerungAufZielPlatz).ZielLagerPlatz = value;
            }
        }

        /// <summary>
        /// The comment has no field of its own; it is stored on the target-bin collaborator, so
        /// `CreateLagerWarenBuchung` copies whatever was entered there.
        /// </summary>
        public string Comment
        {
            get => this.UmlagerungAufZielPlatz.Comment;
            set => this.UmlagerungAufZielPlatz.Comment = value;
        }

        #region State changing methods

        /// <summary>
        /// Clears the warehouse-move state; setting `Comment` to null also clears the comment on
        /// the target-bin collaborator.
        /// </summary>
        public void ResetAfterUmlagerungInLager()
        {
            this.ZielLager = null;
            this.PlatzInLagerUmlagerungServiceRequest.Reset();
            this.Comment = null;
            this.CurrentLagerWarenBuchung = null;
        }

        public void ResetAfterUmlagerungAufUmlagerungsPlatz()
        {
            this.UmlagerungAufUmlagerungsPlatz.ResetAfterUmlagerung(true);
        }

        public void ResetAfterUmlagerungAufZielPlatz(bool isUmlagerungsPlatzEmpty)
        {
            this.UmlagerungAufZielPlatz.ResetAfterUmlagerung(true);
            // When the intermediate bin has been emptied, the source bin is dropped so the next
            // first-stage move must select a new one.
            if (isUmlagerungsPlatzEmpty)
                this._quellLagerPlatz = null;
        }

        /// <summary>
        /// Does not touch `ZielLager` or `CurrentLagerWarenBuchung`; those are cleared only by
        /// `ResetAfterUmlagerungInLager`.
        /// </summary>
        private void Reset()
        {
            this.UmlagerungAufUmlagerungsPlatz.ResetAfterUmlagerung(true);
            this.UmlagerungAufZielPlatz.ResetAfterUmlagerung(true);
            this.PlatzInLagerUmlagerungServiceRequest.Reset();
        }

        /// <summary>
        /// The comment is copied at creation time, so later edits do not reach this booking.
        /// </summary>
        private void CreateLagerWarenBuchung(LagerWarenBuchungMode mode)
        {
            this.CurrentLagerWarenBuchung = new LagerWarenBuchung
            {
                Kommentar = this.Comment,
                Mode = mode
            };
        }

        public void ArtikelAufUmlagerungsplatzUmlagern(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            this.Reset();
            // The source bin is passed before the article is added, and the intermediate bin then
            // becomes the target of the first stage.
            this.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz = this.QuellLagerPlatz;
            this.UmlagerungAufUmlagerungsPlatz.SetFirstArtikel(buchungArtikel);
            this.UmlagerungAufUmlagerungsPlatz.ZielLagerPlatz = this.UmlagerungsPlatz;
        }

        public void KomplettenPlatzAufUmlagerungsplatzUmlagern()
        {
            this.Reset();
            this.UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz = this.QuellLagerPlatz;
            // Same sequence as the single-article variant, but the whole content of the source bin
            // is taken instead of one article.
            this.UmlagerungAufUmlagerungsPlatz.KompletterPlatz();
            this.UmlagerungAufUmlagerungsPlatz.ZielLagerPlatz = this.UmlagerungsPlatz;
        }

        #endregion

        #region Navigation filter methods

        public void ZielplatzRequested() => this.OnZielPlatzRequested?.Invoke();

        public void AnderesLagerRequested() => this.OnAnderesLagerRequested?.Invoke();

        #endregion

        #region Umlagerung auf Zielplatz Methods

        public void SetFirstArtikelForZielplatz(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            this.Reset();
            // The intermediate bin becomes the source of the second stage; if none was selected,
            // null is passed.
            this.UmlagerungAufZielPlatz.QuellLagerPlatz = this._umlagerungsplatz;
            this.UmlagerungAufZielPlatz.SetFirstArtikel(buchungArtikel);
        }

        public void KomplettenPlatzAufZielPlatzUmlagern()
        {
            this.Reset();
            this.UmlagerungAufZielPlatz.QuellLagerPlatz = this._umlagerungsplatz;
            this.UmlagerungAufZielPlatz.KompletterPlatz();
        }

        public void KomplettenPlatzDirektAufZielPlatzUmlagern(Model.WarenLagerPlatz.WarenLagerPlatz zielLagerPlatz)
        {
            this.Reset();
            // Written to the field, so the setter does not forward the bin; the target instead
            // reaches the collaborator through the call below.
            this._zielLagerPlatz = zielLagerPlatz;
            this.UmlagerungAufZielPlatz.QuellLagerPlatz = this._umlagerungsplatz;
            this.UmlagerungAufZielPlatz.KomplettenPlatzDirektAufZielPlatzUmlagern(zielLagerPlatz);
        }

        #endregion

        /// <summary>
        /// Requires a selected intermediate bin and a non-null `zielLager`, since both are
        /// dereferenced for their keys. The booking is built with `mode` and the current comment,
        /// the request is given the source bin key and the target warehouse key, and `Refresh`
        /// sends it.
        /// </summary>
        public void KomplettenPlatzInLagerUmlagern(UmlagerungsWarenLager zielLager, LagerWarenBuchungMode mode)
        {
            this.Reset();
            this.ZielLager = zielLager;
            this.CreateLagerWarenBuchung(mode);

            this.PlatzInLagerUmlagerungServiceRequest.LagerWarenBuchung = this.CurrentLagerWarenBuchung;
            this.PlatzInLagerUmlagerungServiceRequest.QuellplatzKey = this._umlagerungsplatz.Key;
            this.PlatzInLagerUmlagerungServiceRequest.ZielLagerKey = this.ZielLager.WarenLagerKey;
            this.PlatzInLagerUmlagerungServiceRequest.Refresh();
        }

        public void ArtikelAufUmlagerungsPlatzEmpty()
        {
            // The source bin is cleared without raising `OnQuellPlatzSelected`, and the listeners
            // are then told that the intermediate bin is empty.
            this._quellLagerPlatz = null;
            this.OnArtikelAufUmlagerungsPlatzEmpty?.Invoke();
        }
    }
}
