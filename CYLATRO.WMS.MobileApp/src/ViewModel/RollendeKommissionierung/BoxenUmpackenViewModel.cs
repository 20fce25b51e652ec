/*
 * Guides repacking from a source box (QuellBox) into a target box (ZielBox), both read from
 * RollendeKommissionierung.PickDaten.BoxenUmpacken. Two article lists show each box's contents,
 * with articles whose current quantity is zero or less hidden. Scanning takes two steps: the first
 * scan must match the source box id, and after that the base class's box-selection logic handles
 * the input. When the page is pushed or PickDaten changes, the lists' PlatzIds, titles and prompts
 * are reset. After a successful box swap, empty boxes finish the repack at once, while non-empty
 * boxes show an alert whose button finishes it. Event subscriptions last only from OnAppearing to
 * OnDisappearing.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

#endregion

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class BoxenUmpackenViewModel : GeneralSelectBoxViewModel
    {
        #region Constructors

        public BoxenUmpackenViewModel(IPageViewModelParams parameters,
            IRollendeKommissionierung rollendeKommissionierung,
            IGetAllArtikelInFirstBoxServiceRequest artikelInFirstBoxServiceRequest,
            IGetAllArtikelInSecondBoxServiceRequest artikelInSecondBoxServiceRequest,
            IFindBoxByName findBoxByNameServiceRequest)
            : base(parameters, findBoxByNameServiceRequest, null, null)
        {
            RollendeKommissionierung = rollendeKommissionierung ??
                                       throw new ArgumentNullException(nameof(rollendeKommissionierung));

            ArtikelInFirstBoxServiceRequest =
                artikelInFirstBoxServiceRequest ?? throw new ArgumentNullException(nameof(artikelInFirstBoxServiceRequest));

            ArtikelInSecondBoxServiceRequest =
                artikelInSecondBoxServiceRequest ?? throw new ArgumentNullException(nameof(artikelInSecondBoxServiceRequest));

            FirstBoxArtikelListViewModel =
                CreateSubViewModel<ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(
                    artikelInFirstBoxServiceRequest);

            SecondBoxArtikelListViewModel =
                CreateSubViewModel<ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>>(
                    artikelInSecondBoxServiceRequest);

            // Both lists share ArtikelFilter, so rows with a MengeAktuell of zero or less are
            // hidden in each of them.
            FirstBoxArtikelListViewModel.ItemFilter = ArtikelFilter;
            SecondBoxArtikelListViewModel.ItemFilter = ArtikelFilter;

            Title = LocalizationProvider.Localize("RollendeKommissionierung_BoxenUmpacken_Title");

            SubmitButtonText = LocalizationProvider.Localize(
                "RollendeKommissionierung_BoxenUmpacken_Submit_Button_Title");
            ShowArtikelListButtonTitle = LocalizationProvider.Localize(
                "RollendeKommissionierung_BoxenUmpacken_ShowArtikel_Button_Title");
            DoneButtonTitle =
                LocalizationProvider.Localize("RollendeKommissionierung_BoxenUmpacken_Done_Button_Title");

            // The lambda reads QuellBox when the command runs, not when it is created, so it
            // follows any later replacement of PickDaten.
            ShowFirstArtikelListCommand = CreateCommand(() =>
            {
                ConfirmShowArtikel(RollendeKommissionierung.PickDaten.BoxenUmpacken.QuellBox);
            }, nameof(ShowFirstArtikelListCommand));

            ShowSecoundArtikelListCommand = CreateCommand(() =>
            {
                ConfirmShowArtikel(RollendeKommissionierung.PickDaten.BoxenUmpacken.ZielBox);
            }, nameof(ShowSecoundArtikelListCommand));

            // Finishing the page runs ConfirmBox, which hands the repack to
            // RollendeKommissionierung.BoxenUmpacken.
            DoneCommand = CreateCommand(ConfirmBox, nameof(DoneCommand));
        }

        #endregion

        #region Properties

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        public IGetAllArtikelInBoxServiceRequest ArtikelInFirstBoxServiceRequest { get; }

        public IGetAllArtikelInBoxServiceRequest ArtikelInSecondBoxServiceRequest { get; }

        public ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>
            FirstBoxArtikelListViewModel { get; set; }

        public ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>
            SecondBoxArtikelListViewModel { get; set; }

        public string SubmitButtonText { get; }

        public string ShowArtikelListButtonTitle { get; }

        public RelayCommand ShowFirstArtikelListCommand { get; }

        public RelayCommand ShowSecoundArtikelListCommand { get; }

        public RelayCommand DoneCommand { get; }

        public string DoneButtonTitle { get; }


        private string _instruction;
        public string Instruction
        {
            get => _instruction;
            private set => Set(ref _instruction, value);
        }
        /// <summary>
        /// True once the scanned id matched the source box. RefreshArtikelLists sets it back to
        /// false, so each new PickDaten, and each Reset, starts again at the source-box step.
        /// </summary>
        private bool _startBoxConfirmed;
        #endregion

        #region Methods
        /// <summary>
        /// Clears the input and reruns RefreshArtikelLists, which also restores the source-box
        /// prompt and the first scan step.
        /// </summary>
        public override void Reset()
        {
            BoxId = string.Empty;
            RefreshArtikelLists();
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Both list requests share one handler, which is removed again in OnDisappearing.
            ArtikelInFirstBoxServiceRequest.OnThrewException += HandleOptionalListException;
            ArtikelInSecondBoxServiceRequest.OnThrewException += HandleOptionalListException;

            RollendeKommissionierung.PropertyChanged += OnRoKoPropertyChanged;
            // Swap success is only observed while the page is visible; the matching removal is in
            // OnDisappearing.
            RollendeKommissionierung.BoxenTauschenServiceRequest.OnSucceeded += BoxenTauschenServiceRequest_OnSucceeded;

            if (isPushed)
            {
                RefreshArtikelLists();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            ArtikelInFirstBoxServiceRequest.OnThrewException -= HandleOptionalListException;
            ArtikelInSecondBoxServiceRequest.OnThrewException -= HandleOptionalListException;

            RollendeKommissionierung.PropertyChanged -= OnRoKoPropertyChanged;
            RollendeKommissionierung.BoxenTauschenServiceRequest.OnSucceeded -= BoxenTauschenServiceRequest_OnSucceeded;
        }

        protected override void SubmitBoxId()
        {
            // Second step: once the source box is confirmed, the input is passed on to the base
            // class's handling.
            if (_startBoxConfirmed)
            {
                base.SubmitBoxId();
                return;
            }

            // When SubmitInputCommand returns true, the input has been dealt with there and the
            // source check is skipped; that call can also rewrite BoxId through the setter passed
            // to it.
            if (SubmitInputCommand(BoxId, s => BoxId = s))
            {
                return;
            }

            var quellBoxPlatzId = RollendeKommissionierung.PickDaten.BoxenUmpacken.QuellBox.BoxPlatzId;
            // If the source box has no id, the scan is ignored without any message.
            if (quellBoxPlatzId == null)
            {
                return;
            }

            // The comparison ignores case, so a scan of b12 matches a source box id of B12.
            if (BoxId.ToLower().Equals(quellBoxPlatzId.ToLower()))
            {
                _startBoxConfirmed = true;
                // The prompt switches to the target box, reusing the same resource key with the
                // ZielBox id.
                BoxIdTitle = LocalizationProvider.Localize(
                    "RollendeKommissionierung_BoxenUmpacken_BoxId", RollendeKommissionierung.PickDaten.BoxenUmpacken.ZielBox.BoxPlatzId);
                return;
            }

            // On a mismatch an error naming the expected source box is broadcast and the page
            // stays in the first step.
            var errorText = LocalizationProvider.Localize("RollendeKommissionierung_BoxenUmpacken_ScanQuellBox", quellBoxPlatzId);
            TextBroadcastService.Broadcast(CYLATRO.MobileApp.Shared.Core.TextBroadcastType.Error, errorText);
        }

        protected override string GetBoxPlatzName()
        {
            // Supplies the target box's id to the base class.
            return RollendeKommissionierung.PickDaten.BoxenUmpacken.ZielBox.BoxPlatzId;
        }

        protected override void ConfirmBox()
        {
            RollendeKommissionierung.BoxenUmpacken();
        }

        /// <summary>
        /// Swaps the box found by the base class's name lookup with the target box, passing the
        /// target first.
        /// </summary>
        protected override void SwapBoxen()
        {
            var firstBox = BoxByNameServiceRequestResult;
            var secondBox = RollendeKommissionierung.PickDaten.BoxenUmpacken.ZielBox;

            RollendeKommissionierung.SwapBoxes(secondBox, firstBox);
        }

        protected override int GetZielBoxenPlatzKey()
        {
            // Returns the integer ZielBoxPlatz from the repack data, not a key read off the
            // ZielBox object.
            return RollendeKommissionierung.PickDaten.BoxenUmpacken.ZielBoxPlatz;
        }
        #endregion

        private void OnRoKoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of PickDaten refreshes the lists; changes to any other property are
            // ignored.
            if (e.PropertyName.Equals(nameof(RollendeKommissionierung.PickDaten)))
            {
                RefreshArtikelLists();
            }
        }

        private void RefreshArtikelLists()
        {
            // Until repack data exists, nothing is set and the lists keep their previous keys and
            // titles.
            if (RollendeKommissionierung?.PickDaten?.BoxenUmpacken == null)
            {
                return;
            }

            var boxenUmpacken = RollendeKommissionierung.PickDaten.BoxenUmpacken;

            // The lists are keyed by each box's Key, while titles and prompts show its BoxPlatzId.
            ArtikelInFirstBoxServiceRequest.PlatzId = boxenUmpacken.QuellBox.Key;
            ArtikelInSecondBoxServiceRequest.PlatzId = boxenUmpacken.ZielBox.Key;

            // New repack data always restarts at the source-box scan step.
            _startBoxConfirmed = false;
            Instruction = LocalizationProvider.Localize(
                "RollendeKommissionierung_BoxenUmpacken_Instruction",
                    boxenUmpacken.QuellBox.BoxPlatzId, boxenUmpacken.ZielBox.BoxPlatzId);
            BoxIdTitle = LocalizationProvider.Localize(
                "RollendeKommissionierung_BoxenUmpacken_BoxId",
                    boxenUmpacken.QuellBox.BoxPlatzId);
            FirstBoxArtikelListViewModel.Title = LocalizationProvider.Localize(
                "RollendeKommissionierung_BoxenUmpacken_Source_Box_Title", boxenUmpacken.QuellBox.BoxPlatzId);

            SecondBoxArtikelListViewModel.Title = LocalizationProvider.Localize(
                "RollendeKommissionierung_BoxenUmpacken_Target_Box_Title", boxenUmpacken.ZielBox.BoxPlatzId);
        }

        private bool ArtikelFilter(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            // Keeps only rows whose current quantity is above zero; a row with 0 or -1 is hidden,
            // and a row with 0.5 is shown.
            return artikelInBoxPreviewModel.DefinedModel.MengeAktuell > decimal.Zero;
        }

        private void BoxenTauschenServiceRequest_OnSucceeded()
        {
            var result = RollendeKommissionierung.BoxenTauschenServiceRequest.Result;
            // Empty boxes after the swap: a success text is broadcast and the repack is finished
            // at once, with no alert.
            if (result.BoxenTauschenResult.AreBoxesEmpty)
            {
                // FromBoxPlatz may be null, in which case the message is formatted with a null id.
                var boxPlatzId = result.BoxenTauschenResult.FromBoxPlatz?.BoxPlatzId;
                TextBroadcastService.Broadcast(
                    CYLATRO.MobileApp.Shared.Core.TextBroadcastType.Success,
                    LocalizationProvider.Localize(
                        "RollendeKommissionierung_BoxenUmpacken_SwapBoxes_Succes_empty_Broadcast_text", boxPlatzId));

                ConfirmBox();
                return;
            }

            // Non-empty boxes: the user is shown an alert and the repack only finishes when it is
            // accepted.
            DisplaySwapBoxesSuccessAlert(result.BoxenTauschenResult);
            // The swap result is cleared only on this path; the empty-box path returns before
            // reaching this line.
            result.BoxenTauschenResult = null;
        }

        private void DisplaySwapBoxesSuccessAlert(BoxenTauschenResult result)
        {
            var fromBoxPlatzId = result.FromBoxPlatz?.BoxPlatzId;
            var toBoxPlatzId = result.ToBoxPlatz?.BoxPlatzId;

            var title = LocalizationProvider.Localize("RollendeKommissionierung_BoxenUmpacken_SwapBoxes_Success_Title");
            var message = LocalizationProvider.Localize("RollendeKommissionierung_BoxenUmpacken_SwapBoxes_Success_Message",
                fromBoxPlatzId, toBoxPlatzId);
            var acceptButton = LocalizationProvider.Localize("RollendeKommissionierung_BoxenUmpacken_SwapBoxes_Success_Accept");

            // An info text is broadcast alongside the alert, and the alert's accept button runs
            // ConfirmBox.
            TextBroadcastService.Broadcast(
                CYLATRO.MobileApp.Shared.Core.TextBroadcastType.Info,
                null,
                LocalizationProvider.Localize(
                    "RollendeKommissionierung_BoxenUmpacken_SwapBoxes_Succes_notEmpty_Broadcast_text", fromBoxPlatzId, toBoxPlatzId));
            AlertService.DisplayAlert(title, message, acceptButton, ConfirmBox);
        }

        private void ConfirmShowArtikel(BoxPlatz selectedBox)
        {
            if (selectedBox != null)
            {
                // In the article list the done button carries this page's done title and the input
                // icon, and it finishes the repack through ConfirmBox.
                RollendeKommissionierung.ShowArtikelList(selectedBox, 
                    DoneButtonTitle, 
                    "input-24px", 
                    ConfirmBox);
            }
        }
    }
}
