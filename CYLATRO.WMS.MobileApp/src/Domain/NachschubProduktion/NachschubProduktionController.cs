/*
 * Leads the NachschubProduktion process through the Pickliste, Bereich, optional box and article
 * distribution pages. Each selection event from the model moves on to the next page. Choosing an
 * article opens a confirmation popup, and its cancel event closes it again. When the service
 * request succeeds, the popup closes and the returned positions replace the model's list. The
 * controller then stays on distribution or, once nothing is left for the selected Bereich, reports
 * completion and steps back to the box, Bereich or Pickliste page. The page helpers reuse a
 * current or earlier page where they can and create a new one only otherwise.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion;
using System;
using System.Linq;
using Shared = CYLATRO.MobileApp.Shared;

namespace CYLATRO.WMS.MobileApp.Domain.NachschubProduktion
{
    public class NachschubProduktionController : ProcessController
    {
        #region Constructor
        public NachschubProduktionController(IProcessControllerParams parameters) : base(parameters)
        { }
        #endregion


        #region Model
        public NachschubProduktion CurrentDomain { get; private set; }
        #endregion

        #region Start
        public override void Start()
        {
            base.Start();

            NavigateToSelectPickliste();
        }
        #endregion


        #region Model
        protected override void CreateDomainModel()
        {
            CurrentDomain = DomainModelFactory.CreateDomainModel<NachschubProduktion>();
        }
        protected override void DestroyDomainModel()
        {
            CurrentDomain?.Dispose();
            CurrentDomain = null;
        }
        #endregion

        #region Events
        protected override void RegisterEvents()
        {
            // The model events form the page flow; the service request events handle success,
            // exceptions and the progress dialog.
            CurrentDomain.OnPicklisteSelected += PicklisteSelected;
            CurrentDomain.OnBereichSelected += BereichSelected;
            CurrentDomain.OnBoxSelected += BoxSelected;
            CurrentDomain.OnArtikelSelected += ArtikelSelected;
            CurrentDomain.OnBestaetigtCancelled += LagerplatzCancelled;

            CurrentDomain.NachschubProduktionServiceRequest.OnSucceeded += NachschubProduktion_OnSucceeded;
            // The handler method is subscribed directly, and the matching removal in
            // UnRegisterEvents only detaches it if ExceptionHandler still refers to the same
            // object.
            CurrentDomain.NachschubProduktionServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            CurrentDomain.NachschubProduktionServiceRequest.OnIsRefreshingChanged += NachschubProduktion_OnIsRefreshingChanged;
        }
        protected override void UnRegisterEvents()
        {
            CurrentDomain.OnPicklisteSelected -= PicklisteSelected;
            CurrentDomain.OnBereichSelected -= BereichSelected;
            CurrentDomain.OnBoxSelected -= BoxSelected;
            CurrentDomain.OnArtikelSelected -= ArtikelSelected;
            CurrentDomain.OnBestaetigtCancelled -= LagerplatzCancelled;

            CurrentDomain.NachschubProduktionServiceRequest.OnSucceeded -= NachschubProduktion_OnSucceeded;
            CurrentDomain.NachschubProduktionServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            CurrentDomain.NachschubProduktionServiceRequest.OnIsRefreshingChanged -= NachschubProduktion_OnIsRefreshingChanged;
        }

        private void PicklisteSelected()
        {
            // Each new selection clears Positionen, so positions from an earlier booking result
            // are not carried into the new choice.
            CurrentDomain.Positionen = null;
            NavigateToSelectBereich();

        }
        private void BereichSelected()
        {
            CurrentDomain.Positionen = null;
            // A pick list or a box place has no boxes to choose: it goes straight to distribution.
            if (CurrentDomain.Pickliste.ResultTyp == NachschubSearchResultType.Boxenplatz || CurrentDomain.Pickliste.ResultTyp == NachschubSearchResultType.Pickliste)
            {
                NavigateToDistributeArtikel();
            }
            else
            {
                // Every other ResultTyp goes through box selection first.
                NavigateToSelectBox();
            }
        }
        private void BoxSelected()
        {
            CurrentDomain.Positionen = null;
            NavigateToDistributeArtikel();
        }

        private void ArtikelSelected()
        {
            NavigateToLagerplatzBestaetigen();
        }

        private void LagerplatzCancelled()
        {
            PopupNavigationService.ClosePopup();
        }

        private void NachschubProduktion_OnSucceeded()
        {
            PopupNavigationService.ClosePopup();

            // The check below counts an article as done when AnzahlPickwagen is 0 or it does not
            // belong to the selected Bereich. For example, two articles, one with 0 and one with 3
            // that lies outside the Bereich, give true. An empty list also gives true.
            var artikelList = CurrentDomain.NachschubProduktionServiceRequest.ResultList;

            // Check if all artikel were distributed
            var allDistributed = artikelList.All(a => (a.AnzahlPickwagen == 0) || !CurrentDomain.ContainsToSelectedBereich(a));


            // BuchungArtikel is cleared for the next booking, and ToList stores a new list in
            // Positionen rather than the ResultList object itself.
            CurrentDomain.BuchungArtikel = null;
            CurrentDomain.Positionen = artikelList.ToList();

            if (allDistributed)
            {
                // The narrowest selection still set decides where to return: the box page if a box
                // is set, else the Bereich page, else the Pickliste page as root.
                if (CurrentDomain.SelectedBox != null)
                {
                    // The Bereich name is passed with both message keys and is null when no
                    // Bereich is selected.
                    var localizedString = LocalizationProvider.Localize(
                            CurrentDomain.SelectedBereich != null
                                ? "NachschubProduktion_BuchungSuccess_Finished_BoxWithBereich"
                                : "NachschubProduktion_BuchungSuccess_Finished_Box",
                            CurrentDomain.SelectedBox.BoxPlatzId, CurrentDomain.SelectedBereich?.Name);
                    TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, localizedString);
                    NavigateToSelectBox();
                }
                else if (CurrentDomain.SelectedBereich != null)
                {
                    TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, LocalizationProvider.Localize("NachschubProduktion_BuchungSuccess_Finished_WithBereich", CurrentDomain.SelectedBereich.Name));
                    NavigateToSelectBereich();
                }
                else
                {
                    TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, LocalizationProvider.Localize("NachschubProduktion_BuchungSuccess_Finished"));
                    NavigateToSelectPickliste();
                }

            }
            else
            {
                TextBroadcastService.Broadcast(Shared.Core.TextBroadcastType.Success, LocalizationProvider.Localize("NachschubProduktion_BuchungSuccess"));
                // Positions remain for the Bereich, so the distribution page is refreshed or
                // reopened with the new Positionen.
                NavigateToDistributeArtikel();
            }
        }

        private void NachschubProduktion_OnIsRefreshingChanged(bool isShown)
        {
            // The flag from the request goes straight to ProgressService.Update under this
            // controller's dialog id.
            ProgressService.Update(isShown, NachschubProgressDialogId, null, null, null);
        }
        #endregion


        #region Navigation
        /// <summary>
        /// Page ids are stored from NavigateTo so GoBackTo can return to an earlier instance of
        /// that page instead of stacking a new one.
        /// </summary>
        private const string NachschubProgressDialogId = nameof(NachschubProduktionController) + ".Nachschub";
        private Guid _distributeArtikelPageId;
        private Guid _selectBereichPageId;
        private Guid _selectBoxPageId;
        private void NavigateToSelectPickliste()
        {
            var viewModel = ViewModelFactory.CreateViewModel<SelectPicklisteViewModel>(CurrentDomain);
            // Opened as navigation root, unlike the later pages.
            NavigateTo("NachschubProduktion.SelectPickliste", viewModel, true);
        }
        private void NavigateToSelectBereich()
        {
            // If we are already on the page, just refresh
            if (NavigationService.GetCurrentViewModel() is SelectBereichViewModel viewModel)
            {
                viewModel.BereichViewModel.Refresh();
                return;
            }

            // When GoBackTo returns false, a new page is created and its id replaces the stored
            // one.
            if (!NavigationService.GoBackTo(_selectBereichPageId))
            {
                var viewModelFromFactory = ViewModelFactory.CreateViewModel<SelectBereichViewModel>(CurrentDomain);
                _selectBereichPageId = NavigateTo("NachschubProduktion.SelectBereich", viewModelFromFactory, root: false);
            }
        }
        private void NavigateToSelectBox()
        {
            // If we are already on the page, just refresh
            if (NavigationService.GetCurrentViewModel() is SelectBoxViewModel viewModel)
            {
                viewModel.BoxenViewModel.Refresh();
                return;
            }

            if (!NavigationService.GoBackTo(_selectBoxPageId))
            {
                var viewModelFromFactory = ViewModelFactory.CreateViewModel<SelectBoxViewModel>(CurrentDomain);
                _selectBoxPageId = NavigateTo("NachschubProduktion.SelectBox", viewModelFromFactory, root: false);
            }
        }
        private void NavigateToDistributeArtikel()
        {
            // If we are already on the page, just refresh
            if (NavigationService.GetCurrentViewModel() is DistributeArtikelViewModel viewModel)
            {
                viewModel.UpdateData();
                return;
            }

            // Same order as the other page helpers: refresh if current, else return to the stored
            // page, else open a new one.
            if (!NavigationService.GoBackTo(_distributeArtikelPageId))
            {
                var viewModelFromFactory = ViewModelFactory.CreateViewModel<DistributeArtikelViewModel>(CurrentDomain);
                _distributeArtikelPageId = NavigateTo("NachschubProduktion.DistributeArtikel", viewModelFromFactory, root: false);
            }
        }

        private void NavigateToLagerplatzBestaetigen()
        {
            // The popup shares CurrentDomain and is closed by LagerplatzCancelled or by the
            // success handler.
            PopupNavigationService.DisplayPopup(
                "NachschubProduktion.LagerplatzBestaetigung",
                ViewModelFactory.CreateViewModel<LagerplatzBestaetigungViewModel>(CurrentDomain));
        }
        #endregion
    }



}
