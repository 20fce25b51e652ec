/*
 * Guides a single stock move through its pages: choose a source bin, choose an article, then
 * choose a target bin from a list. Each step opens after the matching event of the `Umlagerung`
 * domain model. The controller also listens to the model's booking request. While that request
 * refreshes, a progress dialog is shown. When it succeeds, either the booking errors are reported,
 * or success is reported and the model and pages are reset before returning to the source-bin
 * page. After a success an inventory of the source bin may be offered. The two `StartWithArtikel`
 * overloads enter the flow past the source-bin page.
 */
using System;

using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.Umlagerung
{
    public class UmlagerungController : InboundPostProcessController
    {
        /// <summary>
        /// The same id is used for `Show` and `Dismiss`, so the dismiss closes exactly the dialog
        /// that was opened.
        /// </summary>
        private const string ProgressDialogId = "Umlagerung_Buchung";

        /// <summary>
        /// The page view models are kept so that a successful booking can reset them.
        /// </summary>
        private SelectArtikelViewModel _selectArtikelViewModel;
        /// <summary>
        /// Set only by `NavigateToSelectQuellLagerPlatz`, so after either `StartWithArtikel`
        /// overload it keeps its default, and the return after success then depends on what
        /// `GoBackTo` returns.
        /// </summary>
        private Guid _selectQuellLagerPageId;
        private SelectQuellLagerPlatzViewModel _selectQuellLagerPlatzViewModel;

        public UmlagerungController(IProcessControllerParams parameters)
            : base(parameters)
        {
        }

        public Umlagerung<WarenBuchungArtikelInfoWithArtikelKey> CurrentUmlagerung { get; private set; }


        public override void Start()
        {
            base.Start();

            // A plain start always begins on the source-bin page.
            this.NavigateToSelectQuellLagerPlatz();
        }

        /// <summary>
        /// Starts with the given artikel and it's info
        /// </summary>
        public void StartWithArtikel(Model.Artikel.Artikel artikel)
        {
            base.Start();

            // The source-bin page is skipped; the article is preset on the view model that picks
            // the source bin for it.
            var vModel = this.ViewModelFactory.CreateViewModel<SelectQuellLagerPlatzPlatzFromArtikelViewModel>(this.CurrentUmlagerung);
            vModel.SetArtikel(artikel);

            this.NavigateTo("Umlagerung.SelectQuellLagerPlatzForArtikel", vModel);
        }

        /// <summary>
        /// Starts with the given Platz
        /// </summary>
        public void StartWithArtikel(WarenBuchungArtikelAufWarenLagerPlatzItem artikel, Model.WarenLagerPlatz.WarenLagerPlatz warenLagerPlatz)
        {
            base.Start();

            // The source bin and the article are set directly on the model, and no page is opened
            // from here.
            this.CurrentUmlagerung.SetQuellLagerplatz(artikel, warenLagerPlatz);
        }

        protected override void CreateDomainModel()
        {
            this.CurrentUmlagerung = this.DomainModelFactory.CreateDomainModel<Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>>();
        }

        protected override void DestroyDomainModel()
        {
            // The null-conditional call tolerates a missing model. Nulling the reference makes the
            // `?.` reads in the success handler yield null.
            this.CurrentUmlagerung?.Dispose();
            this.CurrentUmlagerung = null;
        }

        /// <summary>
        /// Every handler added here is removed in `UnRegisterEvents`; the two lists must stay in
        /// step, or handlers run twice or stay attached.
        /// </summary>
        protected override void RegisterEvents()
        {
            this.CurrentUmlagerung.OnQuellLagerPlatzSelected += this.CurrentUmlagerung_OnQuellLagerPlatzSelected;
            this.CurrentUmlagerung.OnArtikelSelected += this.CurrentUmlagerung_OnArtikelSelected;
            this.CurrentUmlagerung.UmlagerungServiceRequest.OnSucceeded += this.CurrentUmlagerung_OnUmlagerungSucceeded;
            this.CurrentUmlagerung.UmlagerungServiceRequest.OnThrewException += this.CurrentUmlagerung_OnUmlagerungThrewException;
            this.CurrentUmlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged += this.CurrentUmlagerung_OnUmlagerungIsRefreshingChanged;
        }

        protected override void UnRegisterEvents()
        {
            this.CurrentUmlagerung.OnQuellLagerPlatzSelected -= this.CurrentUmlagerung_OnQuellLagerPlatzSelected;
            this.CurrentUmlagerung.OnArtikelSelected -= this.CurrentUmlagerung_OnArtikelSelected;
            this.CurrentUmlagerung.UmlagerungServiceRequest.OnSucceeded -= this.CurrentUmlagerung_OnUmlagerungSucceeded;
            this.CurrentUmlagerung.UmlagerungServiceRequest.OnThrewException -= this.CurrentUmlagerung_OnUmlagerungThrewException;
            this.CurrentUmlagerung.UmlagerungServiceRequest.OnIsRefreshingChanged -= this.CurrentUmlagerung_OnUmlagerungIsRefreshingChanged;
        }

        /// <summary>
        /// `index` must lie within the booking's article list; the default 0 returns the first
        /// article.
        /// </summary>
        protected override WarenBuchungArtikelInfoWithArtikelKey GetArtikelInfo(int index = 0)
        {
            return this.CurrentUmlagerung.UmlagerungServiceRequest.SammelWarenBuchung.Artikel[index];
        }

        protected override void PostAnyway()
        {
            // The booking is sent again with warnings ignored; nothing here sets the flag back.
            this.CurrentUmlagerung.UmlagerungServiceRequest.IgnoreWarnings = true;
            this.CurrentUmlagerung.UmlagerungServiceRequest.Refresh();
        }

        private void CurrentUmlagerung_OnUmlagerungIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                this.ProgressService.Show(ProgressDialogId);
            }
            else
            {
                this.ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void CurrentUmlagerung_OnQuellLagerPlatzSelected()
        {
            this.NavigateToSelectArtikel();
        }

        private void CurrentUmlagerung_OnUmlagerungSucceeded()
        {
            var result = this.CurrentUmlagerung?.UmlagerungServiceRequest?.Result;
            // The source bin is read before the reset below, so the inventory alert still has it
            // afterwards.
            var quellLagerPlatz = this.CurrentUmlagerung?.QuellLagerPlatz;

            if (result != null)
            {
                // Any error entry leads to an error report with no reset or navigation. A null
                // list or a count of 0 gives `null > 0` or `0 > 0`, both false, so the success
                // branch runs.
                if (result.FehlerBeiArtikelEingabe?.Count > 0)
                {
                    this.BroadcastBuchungError(result, "Umlagerung_Buchung_FehlerBeimBuchen");
                }
                else
                {
                    this.BroadcastBuchungSuccess(result, "Umlagerung_Buchung_Success", "Umlagerung_Buchung_Success_Speech");

                    // Clears the move, the article page and the source-bin page before
                    // navigating back, so the source-bin page opens empty for the next move.
                    this.CurrentUmlagerung.ResetAfterUmlagerung(true);
                    this._selectArtikelViewModel?.Reset();
                    this._selectQuellLagerPlatzViewModel?.Reset();

                    // If the source-bin page cannot be reached, the whole process is closed
                    // instead.
                    if (!this.NavigationService.GoBackTo(this._selectQuellLagerPageId))
                    {
                        this.NavigationService.CloseCurrentProcess();
                    }

                    // Shown after navigation. Accepting starts an inventory for the captured
                    // source bin key.
                    if (result.PermanentInventurPossible && quellLagerPlatz != null)
                    {
                        this.AlertService.DisplayAlert(
                            this.LocalizationProvider.Localize("Umlagerung_PermanentInventur_BinBeforeAlert_Title"),
                            this.LocalizationProvider.Localize("Umlagerung_PermanentInventur_BinBeforeAlert_Message", quellLagerPlatz.Name),
                            this.LocalizationProvider.Localize("Umlagerung_PermanentInventur_BinBeforeAlert_Accept"),
                            () => this.PermanentInventurController.Start(quellLagerPlatz.Key, false, null),
                            this.LocalizationProvider.Localize("Umlagerung_PermanentInventur_BinBeforeAlert_Cancel")
                        );
                    }
                }
            }
        }

        private void CurrentUmlagerung_OnUmlagerungThrewException(Exception obj)
        {
            this.ExceptionHandler.HandleException(obj);
        }

        private void NavigateToSelectQuellLagerPlatz()
        {
            this._selectQuellLagerPlatzViewModel =
                this.ViewModelFactory.CreateViewModel<SelectQuellLagerPlatzViewModel>(this.CurrentUmlagerung);
            // A newly created view model is reset before it is shown.
            this._selectQuellLagerPlatzViewModel.Reset();

            this._selectQuellLagerPageId = this.NavigateTo("Umlagerung.SelectQuellLagerPlatz", this._selectQuellLagerPlatzViewModel, true);
        }

        private void CurrentUmlagerung_OnArtikelSelected()
        {
            this.NavigateToSelectZielLagerPlatz();
        }

        private void NavigateToSelectZielLagerPlatz()
        {
            // The target-list view model is created anew on each visit and is not stored, so the
            // success handler does not reset it.
            this.NavigateTo("Umlagerung.SelectZielLagerPlatzForArtikelList",
                this.ViewModelFactory.CreateViewModel<SelectZielLagerPlatzForArtikelListViewModel>(
                    this.CurrentUmlagerung));
        }

        private void NavigateToSelectArtikel()
        {
            this._selectArtikelViewModel =
                this.ViewModelFactory.CreateViewModel<SelectArtikelViewModel>(this.CurrentUmlagerung);
            // Like the source-bin page, the article page starts from a reset view model, which is
            // kept for the reset after success.
            this._selectArtikelViewModel.Reset();

            this.NavigateTo("Umlagerung.SelectArtikel", this._selectArtikelViewModel);
        }
    }
}
