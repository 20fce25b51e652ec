/*
 * Drives a screen for filling boxes: it groups the positions of the shared box-filling data by box
 * place, shows cart and box totals, and lets the user pick a row or scan/enter an article. A
 * finished article entry may first pass a quantity confirmation popup; it is then matched to a
 * BoxenFuellenItem, handed to the IBoxenFuellen instance and followed by a box confirmation popup.
 * Handlers on the IBoxenFuellen instance and on the article input are attached in OnAppearing and
 * detached in OnDisappearing, so reloads happen only while the page is shown. The IBoxenFuellen
 * instance supplies the data and the last filled box id and receives the selected article info.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen
{
    /// <summary>
    /// Registered as the article input's LoadedArtikelContainer in the constructor, so article
    /// lookups from that input are answered by FindArtikelInLoadedLists below.
    /// </summary>
    public class FillBoxesViewModel : AdditionalOptionsPage, ILoadedArtikelContainer<Artikel>
    {
        private readonly IMengeFormatter _mengeFormatter;
        private ObservableRangeCollection<BoxGroupViewModel> _boxGroups;
        private string _mengeBox;
        private string _mengePickwagen;
        /// <summary>
        /// Null means no box fill is known; the view then gets a null text.
        /// </summary>
        private string _latestFill = null;

        /// <summary>
        /// The base receives the Pickliste workflow object id, which GetCurrentObjekt answers. Only
        /// the two services are null-checked here.
        /// </summary>
        public FillBoxesViewModel(IPageViewModelParams parameters, IBoxenFuellen boxenFuellen, IMengeFormatter mengeFormatter) : base(parameters, null,
             WorkflowObjectId.Pickliste)
        {
            BoxenFuellen = boxenFuellen ?? throw new ArgumentNullException(nameof(boxenFuellen));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));

            DoPlayReadySoundOnAppearing = true;

            // The article input skips the MHD license check but requires a valid MHD/charge, and
            // offers list, manual and locked quantity entry, starting in list mode.
            ArtikelEingabe = CreateSubViewModel<StandardArtikelEingabeViewModel>();
            ArtikelEingabe.LoadedArtikelContainer = this;
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;
            ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(
                                              MengenEingabeMode.List,
                                              MengenEingabeMode.Manual,
                                              MengenEingabeMode.Locked);
            ArtikelEingabe.MengenEingabeViewModel.SetDefaultMengenEingabeMode(MengenEingabeMode.List);

            Title = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Title");
            MengePickwagenTitle = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Menge_Pickwagen");
            MengeBoxTitle = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Menge_Box");

            // Target of SetFocusToDesiredIdentifier, which runs again whenever new box-filling
            // data arrives.
            DesiredFocusIdentifier = "ArtikelNummer";
        }

        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }

        public IBoxenFuellen BoxenFuellen { get; }

        public string MengePickwagenTitle { get; }

        public string MengeBoxTitle { get; }
        public string LatestFill
        {
            get { return _latestFill; }
            set { Set(ref _latestFill, value); }
        }
        public string MengePickwagen
        {
            get { return _mengePickwagen; }
            private set { Set(ref _mengePickwagen, value); }
        }

        public string MengeBox
        {
            get { return _mengeBox; }
            private set { Set(ref _mengeBox, value); }
        }

        public ObservableRangeCollection<BoxGroupViewModel> BoxGroups
        {
            get { return _boxGroups; }
            set { Set(ref _boxGroups, value); }
        }

        /// <summary>
        /// Works like a command rather than state: the getter always returns null, and the setter
        /// runs the selection logic and then raises PropertyChanged while the getter still reports
        /// null.
        /// </summary>
        public BoxItemViewModel SelectedBoxItem
        {
            get { return default; }
            set
            {
                SelectBoxItemViewModel(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only the wrong-input handler is detached here; the other article-input handlers and the
        /// BoxenFuellen handler are detached in OnDisappearing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ArtikelEingabe is not null)
            {
                ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The reload is skipped while an alert or popup is showing, because it also closes the
        /// confirmation popups through the Hide methods. Subscriptions are added on every appearing
        /// and removed on every disappearing, so the two calls must alternate to avoid duplicate
        /// handlers.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            if (!AlertService.IsDisplayingAlert && !PopupNavigationService.IsDisplayingPopup())
            {
                UpdateData();
                HideMengenBestaetigung();
                HideBoxenBestaetigung();
                UpdateLatestFill();
            }

            BoxenFuellen.PropertyChanged += BoxenFuellen_PropertyChanged;

            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.SetValidMhdChargeCombinations += SetMhdChargeCombinationsForArtikel;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            BoxenFuellen.PropertyChanged -= BoxenFuellen_PropertyChanged;

            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.SetValidMhdChargeCombinations -= SetMhdChargeCombinationsForArtikel;
        }

        /// <summary>
        /// Only the Pickliste id is answered, using the key of the currently loaded data; any other
        /// id gets null.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            if (workflowObjectId == WorkflowObjectId.Pickliste)
            {
                return new KeyObject(BoxenFuellen.BoxenFuellenDaten.PicklisteKey);
            }

            return default;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        /// <summary>
        /// New box-filling data rebuilds the list, closes both confirmation popups and clears the
        /// article input; a changed LastFilledBoxId only refreshes the status text.
        /// </summary>
        private void BoxenFuellen_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(BoxenFuellen.BoxenFuellenDaten)))
            {
                UpdateData();
                HideMengenBestaetigung();
                HideBoxenBestaetigung();
                ArtikelEingabe.Reset();
                SetFocusToDesiredIdentifier();
            }
            else if (e.PropertyName.Equals(nameof(BoxenFuellen.LastFilledBoxId)))
            {
                UpdateLatestFill();
            }
        }

        /// <summary>
        /// Groups are keyed by BoxPlatz.Key, and order number and place name come from the first
        /// position of each place. Example: two positions on place P1 with AuftragMenge 3 and 2 and
        /// MengeInBox 1 and 0 give one group with MengePickwagen 5 and MengeBox 1.
        /// </summary>
        private void UpdateData()
        {
            var groups = new List<BoxenFuellenGroup>();
            foreach (BoxenFuellenPosition position in BoxenFuellen.BoxenFuellenDaten.Positionen)
            {
                var group = groups.FirstOrDefault((BoxenFuellenGroup g) => g.BoxPlatzKey == position.BoxPlatz.Key);
                if (group == null)
                {
                    group = new BoxenFuellenGroup
                    {
                        BestellungKey = position.BoxPlatz.AuftragKey,
                        BestellNr = position.BoxPlatz.AuftragNr,
                        BoxPlatzKey = position.BoxPlatz.Key,
                        BoxPlatzName = position.BoxPlatz.BoxPlatzId,
                        Items = new List<BoxenFuellenItem>()
                    };

                    groups.Add(group);
                }

                group.MengePickwagen += position.BoxPlatz.AuftragMenge;
                group.MengeBox += position.MengeInBox;

                var item = BoxenFuellenItem.FromBoxenFuellenPosition(position);
                group.Items.Add(item);
            }

            var boxGroups = new ObservableRangeCollection<BoxGroupViewModel>();
            // Sorting on a bool puts false first, so places that still have quantity on the cart
            // come before finished ones; ties are ordered by place name with AlphanumComparator.
            foreach (BoxenFuellenGroup group in groups.OrderBy((BoxenFuellenGroup g) => g.MengePickwagen <= decimal.Zero).ThenBy((BoxenFuellenGroup g) => g.BoxPlatzName, new AlphanumComparator()))
            {
                var viewModel = CreateViewModel<BoxGroupViewModel>(group);
                boxGroups.Add(viewModel);
            }

            BoxGroups = boxGroups;

            // Mengen
            var mengePickwagen = groups.Sum((BoxenFuellenGroup group) => group.MengePickwagen);
            // Summing the group totals equals summing over all positions, because each position is
            // added to exactly one group.
            MengePickwagen = _mengeFormatter.FormatMenge(mengePickwagen);

            var mengeInBox = groups.Sum((BoxenFuellenGroup group) => group.MengeBox);
            MengeBox = _mengeFormatter.FormatMenge(mengeInBox);
        }

        /// <summary>
        /// A null selection and rows with nothing left on the cart (MengePickwagen &lt;= 0) are
        /// ignored. Otherwise the input is prefilled with the per-scan quantity, adjusted to the
        /// quantity mode using the remaining cart quantity, and the matching MHD/charge combination
        /// is preselected.
        /// </summary>
        private void SelectBoxItemViewModel(BoxItemViewModel boxItemViewModel)
        {
            if (boxItemViewModel == null)
            {
                return;
            }

            BoxenFuellenItem item = boxItemViewModel.BoxenFuellenItem;
            if (item.MengePickwagen <= decimal.Zero)
            {
                return;
            }

            var buchungArtikel = new WarenBuchungArtikelBoxenFuellen(item);
            buchungArtikel.ArtikelInfo.Stueckzahl = MengeForPosition(item.Position);

            ArtikelEingabe.SetValuesFromBuchungArtikel(buchungArtikel);
            ArtikelEingabe.AdjustMengeAccordingToMode(item.MengePickwagen);

            SetMhdChargeCombinationsForArtikel(item);
            SelectMhdChargeCombinationForItem(item);
        }

        /// <summary>
        /// Per-scan default quantity: one piece, or the remainder when less than one is left.
        /// Example: AuftragMenge 5 gives 1, 0.5 gives 0.5, 0 gives 0.
        /// </summary>
        private decimal MengeForPosition(BoxenFuellenPosition position)
        {
            return Math.Min(decimal.One, position.BoxPlatz.AuftragMenge);
        }

        /// <summary>
        /// The quantity confirmation popup appears only when the user option is on and MengenUtils
        /// marks the entered quantity as needing confirmation; otherwise the entry goes straight
        /// on.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            if (UserStateViewModel.UserState.Options.IstPickenMobileBoxenFuellenBestaetigen && MengenUtils.IsMengeBestaetigungspflichtig(buchungArtikel.ArtikelInfo.Stueckzahl))
            {
                ShowMengenBestaetigung(buchungArtikel);
            }
            else
            {
                ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
            }
        }

        /// <summary>
        /// When no item matches, the error names the charge if one was entered, else the MHD if it
        /// is not the default value, else gives the generic not-found text, and nothing is handed
        /// to BoxenFuellen.
        /// </summary>
        private void ContinueWithBuchungArtikelWithBestaetigterMenge(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            BoxenFuellenItem foundItem = BoxenFuellen.FindBoxenFuellenItem(buchungArtikel.ArtikelInfo);
            if (foundItem is null)
            {
                var mhd = buchungArtikel.ArtikelInfo.Mhd;
                var charge = buchungArtikel.ArtikelInfo.Charge;

                if (!string.IsNullOrEmpty(charge))
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_Charge_Invalid_Long", charge), LocalizationProvider.Localize("ArtikelEingabe_Charge_Invalid", charge));
                }
                else if (mhd != default)
                {
                    var shortDateMhd = DateTimeFormatter.ToShortDate(mhd);
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("ArtikelEingabe_Mhd_Invalid_Long", shortDateMhd), LocalizationProvider.Localize("ArtikelEingabe_Mhd_Invalid", shortDateMhd));
                }
                else
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("FillBoxesViewModel_ArtikelEingabe_AuftragPos_not_found"), null);
                }
                return;
            }

            // A fresh booking article is built from the found item, keeping only the entered
            // quantity from the input.
            WarenBuchungArtikelBoxenFuellen warenBuchungArtikelBoxenFuellen = new(foundItem)
            {
                ArtikelInfo =
                {
                    Stueckzahl = buchungArtikel.ArtikelInfo.Stueckzahl
                }
            };

            // The article info is assigned before BoxSelected is called, and the popup opens only
            // after both.
            BoxenFuellen.BoxenFuellenArtikelInfo = new(warenBuchungArtikelBoxenFuellen.ArtikelInfo, warenBuchungArtikelBoxenFuellen.Item);
            BoxenFuellen.BoxSelected();
            ShowBoxenBestaetigung(warenBuchungArtikelBoxenFuellen);
        }

        /// <summary>
        /// Returns early if this popup is already about to be shown, so a repeated finish does not
        /// stack a second box confirmation.
        /// </summary>
        private void ShowBoxenBestaetigung(WarenBuchungArtikelBoxenFuellen buchungArtikelBoxenFuellen)
        {
            if (PopupNavigationService.IsAboutToDisplayPopup<BoxenBestaetigungViewModel>("BoxenFuellen.BoxenBestaetigung"))
            {
                return;
            }

            var viewModel = CreateViewModel<BoxenBestaetigungViewModel>(BoxenFuellen);
            viewModel.BuchungArtikel = buchungArtikelBoxenFuellen;
            viewModel.SetFocusToDesiredIdentifier();

            PopupNavigationService.DisplayPopup("BoxenFuellen.BoxenBestaetigung", viewModel);
        }

        /// <summary>
        /// Closes whatever popup is current, with no type check, unlike HideMengenBestaetigung.
        /// </summary>
        private void HideBoxenBestaetigung()
        {
            PopupNavigationService.ClosePopup();
        }

        /// <summary>
        /// After a failed input, the MHD/charge choices for that article are filled so the user can
        /// pick one.
        /// </summary>
        private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(Artikel artikel)
        {
            SetMhdChargeCombinationsForArtikel(artikel);
        }

        /// <summary>
        /// Skipped for articles without MHD or charge, and when the input already holds
        /// combinations, so an existing list is not replaced. Only positions of this article with
        /// AuftragMenge above zero count. An entry counts as a duplicate when Equals reports it
        /// equal to an earlier one and the quantities match. Example: two positions with equal
        /// charge/MHD and AuftragMenge 4 and 7 both yield quantity 1 and give one entry; with 0.5
        /// instead of 7 they give two.
        /// </summary>
        private void SetMhdChargeCombinationsForArtikel(Artikel artikel)
        {
            if (!artikel.IsMhdArtikel && !artikel.IsChargeArtikel)
            {
                return;
            }

            if (ArtikelEingabe.ValidMhdChargeCombinations?.Any() == true)
            {
                return;
            }

            var itemsForArtikel = BoxenFuellen.BoxenFuellenDaten.Positionen.Where(p => p.BoxPlatz.AuftragMenge > decimal.Zero && p.Artikel.Key == artikel.Key);
            List<ArtikelAufWarenLagerPlatzItem> validMhdsAndCharges = new();
            foreach (var item in itemsForArtikel)
            {
                var artikelAufWarenLagerPlatzItem = new ArtikelAufWarenLagerPlatzItem
                {
                    MengeAktuell = MengeForPosition(item),
                    ChargeNummer = item.Charge,
                    Mhd = item.Mhd
                };

                bool isArtikelUnique = true;
                foreach (var validMhdAndCharge in validMhdsAndCharges)
                {
                    if (validMhdAndCharge.Equals(artikelAufWarenLagerPlatzItem) && MengenUtils.IsMengeEqualTo(validMhdAndCharge.MengeAktuell, artikelAufWarenLagerPlatzItem.MengeAktuell))
                    {
                        isArtikelUnique = false;
                        break;
                    }
                }
                if (isArtikelUnique)
                {
                    validMhdsAndCharges.Add(artikelAufWarenLagerPlatzItem);
                }
            }

            ArtikelEingabe.ValidMhdChargeCombinations = validMhdsAndCharges;
        }

        /// <summary>
        /// Picks the offered combination whose charge, MHD and per-scan quantity match the selected
        /// row; without a match the current selection stays.
        /// </summary>
        private void SelectMhdChargeCombinationForItem(BoxenFuellenItem item)
        {
            if (!item.IsMhdArtikel && !item.IsChargeArtikel)
            {
                return;
            }

            var combinationToSelect = ArtikelEingabe.ValidMhdChargeCombinationViewModels?.FirstOrDefault(c => c.DefinedModel != null
                    && MengenUtils.IsMengeEqualTo(c.DefinedModel.MengeAktuell, MengeForPosition(item.Position))
                    && c.DefinedModel.ChargeNummer == item.Charge
                    && c.DefinedModel.Mhd.Equals(item.Mhd));
            if (combinationToSelect is null)
            {
                return;
            }

            ArtikelEingabe.SelectedMhdChargeCombination = combinationToSelect;
        }

        /// <summary>
        /// The popup's own article input uses this view model for lookups, and the two handlers
        /// subscribed here are removed again in HideMengenBestaetigung.
        /// </summary>
        private void ShowMengenBestaetigung(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            if (PopupNavigationService.IsAboutToDisplayPopup<MengenBestaetigungViewModel>("Kommissionierung.MengenBestaetigung"))
            {
                return;
            }

            var viewModel = CreateViewModel<MengenBestaetigungViewModel>(null);
            viewModel.ArtikelEingabe.LoadedArtikelContainer = this;
            viewModel.OnCancelled += MengenBestaetigung_OnCancelled;
            viewModel.OnMengeBestaetigt += MengenBestaetigung_OnMengeBestaetigt;

            viewModel.BuchungArtikel = buchungArtikel;
            viewModel.SetFocusToDesiredIdentifier();
            viewModel.BroadcastMenge();

            PopupNavigationService.DisplayPopup("Kommissionierung.MengenBestaetigung", viewModel);
        }

        /// <summary>
        /// Acts only when the current popup is the quantity confirmation, so it never closes the
        /// box confirmation; handlers are detached before closing.
        /// </summary>
        private void HideMengenBestaetigung()
        {
            if (PopupNavigationService.CurrentPageViewModel is MengenBestaetigungViewModel viewModel)
            {
                viewModel.OnCancelled -= MengenBestaetigung_OnCancelled;
                viewModel.OnMengeBestaetigt -= MengenBestaetigung_OnMengeBestaetigt;
                PopupNavigationService.ClosePopup();
            }
        }

        /// <summary>
        /// The quantity popup is closed first; if the box confirmation opened by the continuation
        /// were current, HideMengenBestaetigung would find no quantity popup and leave it open.
        /// </summary>
        private void MengenBestaetigung_OnMengeBestaetigt(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            HideMengenBestaetigung();
            ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
        }

        private void MengenBestaetigung_OnCancelled()
        {
            HideMengenBestaetigung();
        }

        /// <summary>
        /// The null-conditional access makes a missing BoxenFuellen clear the text like a missing
        /// box id.
        /// </summary>
        private void UpdateLatestFill()
        {
            if (BoxenFuellen?.LastFilledBoxId != null)
            {
                LatestFill = LocalizationProvider.Localize("BoxenFuellen_FillBoxes_Latest_Fill", BoxenFuellen.LastFilledBoxId);

            }
            else
            {
                LatestFill = null;
            }
        }

        /// <summary>
        /// The lookup goes through the ILoadedArtikelContainer&lt;BoxenFuellenItem&gt;
        /// implementation of BoxenFuellen. Only a single hit sets the charge and MHD requirement
        /// flags; with zero or several hits they keep their previous values. Items that are not
        /// Artikel become null entries through the as-cast.
        /// </summary>
        public List<Artikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            var foundItems = ((ILoadedArtikelContainer<BoxenFuellenItem>)BoxenFuellen).FindArtikelInLoadedLists(artikelNummer);
            if (foundItems.Count == 1)
            {
                ArtikelEingabe.RequiresChargeInput = foundItems[0].IsChargenPflicht;
                ArtikelEingabe.RequiresMhdInput = foundItems[0].IsMhdPflicht;
            }

            return foundItems.Select(a => a as Artikel).ToList();
        }
    }
}
