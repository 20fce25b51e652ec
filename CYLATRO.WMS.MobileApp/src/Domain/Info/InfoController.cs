/*
 * Runs the info process of the mobile app, in which a user looks up an article, storage place or
 * box and acts on it. The Start methods begin the process and either push the search page or seed
 * CurrentInfoDomain with an article, storage place or box. From then on the domain drives the
 * flow: its selection events lead to page navigation, and its service requests report progress,
 * success and exceptions back here. Those become progress dialogs, success broadcasts and
 * back-navigation. RegisterEvents and UnRegisterEvents must mirror each other, because both act on
 * the same CurrentInfoDomain, which DestroyDomainModel disposes and clears.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using System;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using Shared = CYLATRO.MobileApp.Shared;

namespace CYLATRO.WMS.MobileApp.Domain.Info
{
    /// <summary>
    /// Controller for the info process: turns the domain's events into pages, popups, action sheets
    /// and messages, and keeps two view models so that later events can reach pages it has already
    /// opened.
    /// </summary>
    public class InfoController : ProcessController
    {
        /// <summary>
        /// Progress id shared by ChangeArtikelDetailServiceRequest and BoxenTauschenServiceRequest,
        /// since both use the same refreshing handler.
        /// </summary>
        private const string ProgressDialogId = "InfoProgress";
        /// <summary>
        /// Separate id so that the image upload's progress dialog is shown and dismissed on its
        /// own.
        /// </summary>
        private const string ArtikelImageProgressDialogId = "ArtikelImageProgress";
        /// <summary>
        /// Id passed to ProgressService.Update, which gets both the show and the hide state from
        /// the same handler.
        /// </summary>
        private const string TeilmengenZuschnittProgressDialogId = "TeilmengenZuschnittProgress";

        /// <summary>
        /// Only passes the parameters on to the base; all per-process state lives in
        /// CurrentInfoDomain.
        /// </summary>
        public InfoController(IProcessControllerParams parameters): base(parameters)
        { }

        /// <summary>
        /// Set by CreateDomainModel and set back to null by DestroyDomainModel; the Start and
        /// handler methods dereference it without a null check, so it must exist while they run.
        /// </summary>
        public InfoDomain CurrentInfoDomain { get; private set; }

        /// <summary>
        /// Last article page opened through NavigateToArtikel, kept so that a successful detail
        /// change can refresh its detail list; it stays null until that page is first opened.
        /// </summary>
        private ArtikelViewModel? _artikelViewModel;
        /// <summary>
        /// Names of article details that PopupChangeArtikelDetail lets the user edit; the lookup
        /// uses the default string comparison, which is exact and case-sensitive.
        /// </summary>
        public static string[] Changeable { get; } =
        [
            "cBarcode",
            "cBeschreibung",
            "cHAN",
            "cGefahrnr",
            "cISBN",
            "cUNNummer",
            "cUPC",
            "fArtGewicht",
            "fGewicht"
        ];
        /// <summary>
        /// Last select-swap page, kept so that NavigateToBox can check whether that page is still
        /// on the navigation stack.
        /// </summary>
        private SelectSwapedBoxViewModel? _swapedBoxViewModel;

        public override void Start()
        {
            base.Start();

            // The plain start opens the search page, which works on the same domain model as every
            // other page here.
            NavigateTo("Info.Search", ViewModelFactory.CreateViewModel<SearchViewModel>(CurrentInfoDomain));
        }

        /// <summary>
        /// Only seeds the domain with the article and pushes no page itself.
        /// </summary>
        public void StartWithArtikel(Artikel artikel)
        {
            base.Start();

            CurrentInfoDomain.Artikel = artikel;
        }

        /// <summary>
        /// Hands on to StartWithArtikel, which starts the base process again and sets the article.
        /// </summary>
        public void StartWithArtikelAufPlatz(Artikel artikel, WarenLagerPlatz lagerPlatz)
        {
            base.Start();

            StartWithArtikel(artikel);
        }

        /// <summary>
        /// Only seeds the domain with the storage place and pushes no page itself.
        /// </summary>
        public void StartWithLagerPlatz(WarenLagerPlatz lagerPlatz)
        {
            base.Start();

            CurrentInfoDomain.Lagerplatz = lagerPlatz;
        }

        /// <summary>
        /// Hands on to StartWithLagerPlatz, which starts the process and sets the place.
        /// </summary>
        public void StartWithLagerPlatzMitArtikel(WarenLagerPlatz lagerPlatz, Artikel artikel)
        {
            StartWithLagerPlatz(lagerPlatz);
        }

        /// <summary>
        /// Only seeds the domain with the box and pushes no page itself.
        /// </summary>
        public void StartWithBoxPlatz(BoxPlatz boxPlatz)
        {
            base.Start();

            CurrentInfoDomain.BoxPlatz = boxPlatz;
        }

        public void StartWithArtikelImage(Artikel artikel)
        {
            base.Start();

            // The image page gets a new article that carries only the key; every other property of
            // the new instance keeps its default.
            var artikelModel = new Artikel
            {
                Key = artikel.Key
            };

            // This view model is built without the domain model, unlike the other pages of this
            // controller.
            var viewModel = ViewModelFactory.CreateViewModel<ArtikelImageViewModel>(null);
            viewModel.Artikel = artikelModel;

            NavigateTo("Info.ArtikelImage", viewModel, false);
        }

        public void StartWithImage(Image image)
        {
            base.Start();

            // Shows the image on the same image page that NavigateToImage builds from the domain.
            NavigateToImage(image);
        }

        protected override void CreateDomainModel()
        {
            // Runs whenever the base needs a fresh domain; the previous one is not disposed here.
            CurrentInfoDomain = DomainModelFactory.CreateDomainModel<InfoDomain>();
        }

        protected override void DestroyDomainModel()
        {
            // The null-conditional call lets this run again after the domain has already been
            // cleared.
            CurrentInfoDomain?.Dispose();
            CurrentInfoDomain = null;
        }

        protected override void RegisterEvents()
        {
            // Domain selection events map straight to navigation; an article selection first
            // passes through ShowActionsForArtikelAufPlatz.
            CurrentInfoDomain.OnArtikelSelected += CurrentInfoDomain_OnArtikelSelected;
            CurrentInfoDomain.OnBoxSelected += NavigateToBox;
            CurrentInfoDomain.OnLagerplatzSelected += NavigateToLagerplatz;
            CurrentInfoDomain.OnChangeArtikelDetailRequested += PopupChangeArtikelDetail;
            CurrentInfoDomain.OnChangeArtikelImage += NavigateToChangeImage;
            CurrentInfoDomain.OnOpenSwapBox += NavigateToSelectSwapedBox;
            CurrentInfoDomain.OnSwapedBoxSelected += NavigateToSwapedBoxSelected;

            // Changing and deleting the default place share one success handler, so both show the
            // same "changed" message.
            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnSucceeded += ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnSucceeded += ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            // Only this request, BoxenTauschen and TeilmengenZuschnitt show progress; the others
            // report only success or an exception.
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnIsRefreshingChanged += ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnSucceeded += ChangeArtikelDetailServiceRequest_OnSucceeded;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            CurrentInfoDomain.CreateInventurServiceRequest.OnSucceeded += CreateInventurServiceRequest_OnSucceeded;
            CurrentInfoDomain.CreateInventurServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            CurrentInfoDomain.AddArtikelImageServiceRequest.OnIsRefreshingChanged += AddArtikelImageServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.AddArtikelImageServiceRequest.OnThrewException += ExceptionHandler.HandleException;

            // Reuses the article-detail refreshing handler, so the box swap shows the dialog under
            // ProgressDialogId.
            CurrentInfoDomain.BoxenTauschenServiceRequest.OnIsRefreshingChanged += ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.BoxenTauschenServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentInfoDomain.BoxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;

            CurrentInfoDomain.TeilmengenZuschnittServiceRequest.OnIsRefreshingChanged += TeilmengenZuschnittServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.TeilmengenZuschnittServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentInfoDomain.TeilmengenZuschnittServiceRequest.OnSucceeded += TeilmengenZuschnittServiceRequest_OnSucceeded;
        }

        protected override void UnRegisterEvents()
        {
            // Removes exactly the handlers added in RegisterEvents; a pair left out would keep
            // this controller subscribed to the domain's events.
            CurrentInfoDomain.OnArtikelSelected -= CurrentInfoDomain_OnArtikelSelected;
            CurrentInfoDomain.OnBoxSelected -= NavigateToBox;
            CurrentInfoDomain.OnLagerplatzSelected -= NavigateToLagerplatz;
            CurrentInfoDomain.OnChangeArtikelDetailRequested -= PopupChangeArtikelDetail;
            CurrentInfoDomain.OnChangeArtikelImage -= NavigateToChangeImage;
            CurrentInfoDomain.OnOpenSwapBox -= NavigateToSelectSwapedBox;
            CurrentInfoDomain.OnSwapedBoxSelected -= NavigateToSwapedBoxSelected;

            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnSucceeded -= ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.ChangeVorgabeplatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnSucceeded -= ChangeVorgabeplatzServiceRequestOnOnSucceeded;
            CurrentInfoDomain.DeleteVorgabeplatzServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnIsRefreshingChanged -= ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnSucceeded -= ChangeArtikelDetailServiceRequest_OnSucceeded;
            CurrentInfoDomain.ChangeArtikelDetailServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.CreateInventurServiceRequest.OnSucceeded -= CreateInventurServiceRequest_OnSucceeded;
            CurrentInfoDomain.CreateInventurServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.AddArtikelImageServiceRequest.OnIsRefreshingChanged -= AddArtikelImageServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.AddArtikelImageServiceRequest.OnThrewException -= ExceptionHandler.HandleException;

            CurrentInfoDomain.BoxenTauschenServiceRequest.OnIsRefreshingChanged -= ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.BoxenTauschenServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentInfoDomain.BoxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;

            CurrentInfoDomain.TeilmengenZuschnittServiceRequest.OnIsRefreshingChanged -= TeilmengenZuschnittServiceRequest_OnIsRefreshingChanged;
            CurrentInfoDomain.TeilmengenZuschnittServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentInfoDomain.TeilmengenZuschnittServiceRequest.OnSucceeded -= TeilmengenZuschnittServiceRequest_OnSucceeded;
        }

        private void ChangeVorgabeplatzServiceRequestOnOnSucceeded()
        {
            var message = LocalizationProvider.Localize("Info_Vorgabe_Changed_text");
            TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, message);
        }

        private void ChangeArtikelDetailServiceRequest_OnSucceeded()
        {
            // Closes the popup opened by PopupChangeArtikelDetail before the success message
            // appears.
            PopupNavigationService.ClosePopup();
            var message = LocalizationProvider.Localize("Info_ArtikelDetail_Changed_text");
            TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, message);
            // Refreshes the details only when an article page was opened during this process.
            _artikelViewModel?.ArtikelDetails.Refresh();
        }

        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            var swaped = CurrentInfoDomain.BoxenTauschenServiceRequest.Result;
            // The message gets the ids of the source box and the target box from the swap result.
            var message = LocalizationProvider.Localize("Info_SwapBoxen_Success_text", swaped.FromBoxPlatz.BoxPlatzId, swaped.ToBoxPlatz.BoxPlatzId);
            TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, message);
            // Goes back two pages in one step once the swap succeeds.
            NavigationService.GoBack(2);
        }

        private void TeilmengenZuschnittServiceRequest_OnSucceeded()
        {
            // The message is built from the cut result; when StockedOutRest is true, a second text
            // with the formatted rest quantity and its unit is appended to the first.
            var result = CurrentInfoDomain.TeilmengenZuschnittServiceRequest.Result;
            var message = LocalizationProvider.Localize("TeilmengenZuschnitt_Done", result.TargetQuantity, result.DisplayName, MengeFormatter.FormatMenge(result.Value), result.MeasurementUnit.Name);
            if (result.StockedOutRest)
                message += LocalizationProvider.Localize("TeilmengenZuschnitt_Done_RestStockedOut", MengeFormatter.FormatMenge(result.RestValue), result.MeasurementUnit.Name);
            TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, message);
            // Goes back one page, off the cut page pushed by NavigateToTeilmengenZuschnitt.
            NavigationService.GoBack(1);
        }

        private void ShowActionsForArtikelAufPlatz(Artikel artikel, WarenLagerPlatz lagerPlatz)
        {
            // The action sheet appears only when a place is known, the article is a
            // partial-quantity article, it is an article-on-place item and it has a non-empty
            // SubsetNumber; in every other case the article page opens directly. The artikel
            // argument must not be null, because IsTeilmengenArtikel is read from it.
            if (lagerPlatz is null || !artikel.IsTeilmengenArtikel || artikel is not ArtikelAufWarenLagerPlatzItem artikelAufPlatz || string.IsNullOrEmpty(artikelAufPlatz.SubsetNumber))
                NavigateToArtikel();
            else
            {
                // Stored in the domain before the sheet appears, because the cut page is built
                // from the domain and reads the pair from there.
                CurrentInfoDomain.SetArtikelAufPlatz(artikelAufPlatz, lagerPlatz);
                var teilmengenZuschnittButton = new Shared.Core.ActionSheetButton(LocalizationProvider.Localize("Info_ArtikelAufPlatzActionChoice_SplitSubset"), NavigateToTeilmengenZuschnitt);
                // The sheet has a cancel button, no destructive button (null), and two choices:
                // cut a partial quantity or show the article.
                ActionSheetService.DisplayActionSheet(LocalizationProvider.Localize("Info_ArtikelAufPlatzActionChoice_Title"), new Shared.Core.ActionSheetButton(LocalizationProvider.Localize("Info_ArtikelAufPlatzActionChoice_Cancel")), null, new[] { teilmengenZuschnittButton, new Shared.Core.ActionSheetButton(LocalizationProvider.Localize("Info_ArtikelAufPlatzActionChoice_Show"), NavigateToArtikel) });
            }
        }

        private void CurrentInfoDomain_OnArtikelSelected()
        {
            // Passes on the domain's current article and storage place; a null place makes the
            // choice fall through to the plain article page.
            ShowActionsForArtikelAufPlatz(CurrentInfoDomain.Artikel, CurrentInfoDomain.Lagerplatz);
        }

        private void NavigateToTeilmengenZuschnitt()
        {
            var viewModel = ViewModelFactory.CreateViewModel<TeilmengenZuschnittViewModel>(CurrentInfoDomain);
            NavigateTo("Info.TeilmengenZuschnitt", viewModel, false);
        }

        private void NavigateToArtikel()
        {
            // Kept in _artikelViewModel so that ChangeArtikelDetailServiceRequest_OnSucceeded can
            // refresh this page.
            _artikelViewModel = ViewModelFactory.CreateViewModel<ArtikelViewModel>(CurrentInfoDomain);
            NavigateTo("Info.Artikel", _artikelViewModel, false);
        }

        private void NavigateToBox()
        {
            var viewModel = ViewModelFactory.CreateViewModel<BoxPlatzViewModel>(CurrentInfoDomain);
            // True only when a select-swap page was created in this process and is still on the
            // navigation stack; once the user has left it, the box page opens in its normal mode.
            viewModel.IsSwapedBoxInProgress = _swapedBoxViewModel != null && NavigationService.ContainsViewModel(_swapedBoxViewModel);
            NavigateTo("Info.BoxPlatz", viewModel, false);
        }

        private void NavigateToLagerplatz()
        {
            var viewModel = ViewModelFactory.CreateViewModel<LagerPlatzPageViewModel>(CurrentInfoDomain);
            NavigateTo("Info.LagerPlatz", viewModel, false);
        }

        private void NavigateToImage(Image image)
        {
            var viewModel = ViewModelFactory.CreateViewModel<ImageViewModel>(CurrentInfoDomain);
            viewModel.Image = image;

            NavigateTo("Info.Image", viewModel, false);
        }

        private void NavigateToChangeImage(FileImage image)
        {
            var viewModel = ViewModelFactory.CreateViewModel<ChangeImageViewModel>(CurrentInfoDomain);
            viewModel.FileImage = image;

            NavigateTo("Info.ChangeImage", viewModel, false);
        }

        private void NavigateToSelectSwapedBox(BoxPlatzAllInfo selectedBox)
        {
            // Replaces the field each time, so NavigateToBox checks only the most recent
            // select-swap page.
            _swapedBoxViewModel = ViewModelFactory.CreateViewModel<SelectSwapedBoxViewModel>(CurrentInfoDomain);
            _swapedBoxViewModel.SetBox(selectedBox);
            NavigateTo("Info.SelectSwapedBox", _swapedBoxViewModel, false);
        }

        private void NavigateToSwapedBoxSelected(BoxPlatzAllInfo firstBox, BoxPlatzAllInfo secondBox)
        {
            var viewModel = ViewModelFactory.CreateViewModel<SwapedBoxSelectedViewModel>(CurrentInfoDomain);
            // Both boxes are passed to the confirmation page, which works on the same domain.
            viewModel.SetBox(firstBox, secondBox);
            NavigateTo("Info.SwapedBoxSelected", viewModel, false);
        }

        private void PopupChangeArtikelDetail(ArtikelDetail artikelDetail)
        {
            // Only details listed in Changeable open the edit popup; any other detail gets an
            // error broadcast instead.
            if (Changeable.Contains(artikelDetail.Name))
            {
                CurrentInfoDomain.ChangeArtikelDetailServiceRequest.ArtikelDetail = artikelDetail;
                // The request gets the detail and the article key before the popup is built; with
                // no current article the id falls back to 0.
                CurrentInfoDomain.ChangeArtikelDetailServiceRequest.ArtikelId = CurrentInfoDomain.Artikel?.Key ?? 0;

                var viewModel = ViewModelFactory.CreateViewModel<ChangeArtikelDetailViewModel>(CurrentInfoDomain);

                PopupNavigationService.DisplayPopup("Info.ChangeArtikelDetail", viewModel);
            } else
            {
                var message = LocalizationProvider.Localize("Info_ArtikelDetail_notChangeable");
                TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Error, message);
            }
        }

        private void ChangeArtikelDetailServiceRequest_OnIsRefreshingChanged(bool obj)
        {
            // True shows the dialog and false dismisses it, both under the same id.
            if (obj)
            {
                ProgressService.Show(ProgressDialogId);
            } else
            {
                ProgressService.Dismiss(ProgressDialogId);
            }
        }

        private void AddArtikelImageServiceRequest_OnIsRefreshingChanged(bool obj)
        {
            if (obj)
            {
                ProgressService.Show(ArtikelImageProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(ArtikelImageProgressDialogId);
            }
        }

        private void TeilmengenZuschnittServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
        {
            // The single Update call shows or hides the dialog according to isRefreshing.
            ProgressService.Update(isRefreshing, TeilmengenZuschnittProgressDialogId);
        }

        private void CreateInventurServiceRequest_OnSucceeded()
        {
            // After an inventory is created the user is asked whether to open it; only accepting
            // calls ShowInventur, and cancelling stays in the info process.
            AlertService.DisplayAlert(
                LocalizationProvider.Localize("Info_ShowInventur_Altert_Title"),
                LocalizationProvider.Localize("Info_ShowInventur_Altert_Description"),
                LocalizationProvider.Localize("Info_ShowInventur_Altert_OK"),
                ShowInventur,
                LocalizationProvider.Localize("Info_ShowInventur_Altert_Cancel"));
        }

        private void ShowInventur()
        {
            // The null-conditional chain makes this return quietly when the domain, the request or
            // its result is missing at the time the alert is accepted.
            var inventur = CurrentInfoDomain?.CreateInventurServiceRequest?.Result;
            if (inventur is null)
                return;

            // Hands the created inventory to the application controller as a non-permanent
            // inventory.
            ApplicationController.ShowInventur(inventur, isPermanentInventur: false);
        }
    }
}
