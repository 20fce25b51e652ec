/*
 * Drives an abstract picking screen. It shows the current pick position of an IPickDomain (storage
 * location, quantity to pick, article identifiers and progress) and takes the picked article
 * through a PickArtikelEingabeViewModel. UpdatePickDatenValues rebuilds every displayed value from
 * PickDomain.CurrendPickPos and then may open a storage-location confirmation popup. Finished
 * input arrives in ArtikelEingabe_OnFinished, which checks it against the pick list, shows article
 * hints and an optional quantity confirmation popup, and then calls
 * PickDomain.PickArtikelFinished. Shortfalls go through an action sheet to Fehlmenge or
 * PickArtikelFinished. Quick buttons from the settings share their commands with a "more" menu,
 * and expanders reload location, details and positions only when they are visible.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Mappings.Picklisten;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;
using WarenLagerPlatz = CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    /// <summary>
    /// Implements ILoadedArtikelContainer so that the article entry, which ConfigureArtikelEingabe
    /// points back at this instance, can resolve scanned numbers through FindArtikelInLoadedLists
    /// against the loaded pick list.
    /// </summary>
    public abstract class PickArtikelViewModel : AdditionalOptionsPage, IPickArtikelViewModel, ILoadedArtikelContainer<Artikel>
    {
        #region Members

        private readonly IApplicationController _applicationController;
        private readonly IArtikelSpeicherTypeFormatter _artikelSpeicherTypeFormatter;
        private readonly IMengeFormatter _mengeFormatter;
        private string _firstHandle;
        private string _lagerPlatz;
        private string _menge;
        private string _progressText;
        private string _firstHandleLabelTitle;
        private LagerPlatzViewModel _lagerPlatzViewModel;
        private bool _isMengeBestaetigungspflichtig;
        /// <summary>
        /// Storage location the user last confirmed in the location popup. While the current
        /// position's location matches it, ignoring case, the popup is not shown again.
        /// </summary>
        private string _latestLagerPlatzFromBestaetigung;
        /// <summary>
        /// Article and storage location key captured at the last detail refresh.
        /// PickDetailsHasChanged compares the current position against them to decide whether the
        /// info expander must reload.
        /// </summary>
        private Artikel _pickDetailsArtikel;
        private object _pickDetailsLagerPlatzKey;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// The base class receives this class's label templates and workflow objects appended to
        /// any the subclass passes, so derived screens can only add to them.
        /// </summary>
        protected PickArtikelViewModel(
            IPageViewModelParams parameters,
            IPickDomain pickDomain,
            IMengeFormatter mengeFormatter,
            IApplicationController applicationController,
            IArtikelSpeicherTypeFormatter artikelSpeicherTypeFormatter,
            VorlagensetTyp[] druckVorlagensetTyp = null,
            WorkflowObjectId[] workflowObjectIds = null
        ) : base(
            parameters,
            ConcatDruckVorlagen(druckVorlagensetTyp),
            ConcatWorkflowObjectIds(workflowObjectIds)
        )
        {
            // PickDomain must be assigned before UpdateTitle and GetQuickButtons run further down,
            // because both read it.
            PickDomain = pickDomain ?? throw new ArgumentNullException(nameof(pickDomain));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            _applicationController =
                applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            _artikelSpeicherTypeFormatter = artikelSpeicherTypeFormatter ??
                                            throw new ArgumentNullException(nameof(artikelSpeicherTypeFormatter));

            // The main article entry gets the same configuration as the one in the quantity
            // confirmation popup, so both accept input in the same way.
            ArtikelEingabe = CreateSubViewModel<PickArtikelEingabeViewModel>();
            ConfigureArtikelEingabe(ArtikelEingabe);

            ArtikelImageViewModel = CreateSubViewModel<ArtikelImageViewModel>();
            ArtikelImageViewModel.ShowArtikelImageAsDetail = true;

            PickDetailListViewModel = CreateSubViewModel<PickDetailListViewModel>();
            // Plain collection rather than a sub view model. RefreshArtikelSpeicher replaces its
            // content with every identifier after the first.
            ArtikelSpeicherListViewModel = new ObservableRangeCollection<PickDetailItemViewModel>();
            Positions =
                CreateSubViewModel<
                    ServiceListRequestListViewModel<PicklistenPosInUebersicht, PicklistenPosInOverviewViewModel
                        , IGetPicklisteUebersichtServiceRequest>>();

            UpdateTitle();
            LagerPlatzLabelTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_LagerPlatzLabel_Title");
            ArtikelInfoTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_ArtikelInfo_Button_Title");
            ClearStockTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_ClearStock_Button_Title");
            KeepStockTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_KeepStock_Button_Title");
            SkipButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Skip_Button_Title");
            BoxenButtonTitle = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Boxen_Button_Title");

            // Takes the tapped QuickButtonViewModel as its parameter and forwards to the command
            // for that button's type.
            QuickButtonCommand = CreateCommand(
                ExecuteQuickButtonCommand,
                "QuickButtonCommand"
            );

            // Each of these commands can run only while MoreButtonAvalible allows its type. The
            // same CanExecute results decide whether the "more" menu and its entries are visible.
            ClearStockCommand = CreateCommand(
                ClearStock,
                () => MoreButtonAvalible(QuickButtonPickProzess.ClearStock),
                nameof(ClearStockCommand)
            );
            KeepStockCommand = CreateCommand(
                KeepStock,
                () => MoreButtonAvalible(QuickButtonPickProzess.KeepStock),
                nameof(KeepStockCommand)
            );
            SkipCommand = CreateCommand(
                Skip,
                () => MoreButtonAvalible(QuickButtonPickProzess.Skip),
                nameof(SkipCommand)
            );
            ArtikelInfoCommand = CreateCommand(
                ExecuteArtikelInfoCommand,
                () => MoreButtonAvalible(QuickButtonPickProzess.ArtikelInfo),
                nameof(ArtikelInfoCommand)
            );

            // Each expander gets a refresh action and a has-changed check. The position expander
            // has no check, so UpdatePickDatenValues marks it changed by hand.
            LagerPlatzExpander = new ExpanderViewModel(RefreshLagerViewModel, null, LagerPlatzViewModelHasChanged);
            ArtikelInfoExpander = new ExpanderViewModel(RefreshPickDetails, null, PickDetailsHasChanged);
            PositionExpander = new ExpanderViewModel(RefreshPositions);

            DesiredFocusIdentifier = "ArtikelNummer";
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;

            // Must run last. The CanExecute lambdas above read QuickButtonItems, which is null
            // until this assignment, and HasRight needs PickDomain.
            QuickButtonItems = GetQuickButtons();
        }

        #endregion

        #region Eigenschaften

        public IPickDomain PickDomain { get; }

        public PickArtikelEingabeViewModel ArtikelEingabe { get; }

        public ArtikelImageViewModel ArtikelImageViewModel { get; set; }
        public PickDetailListViewModel PickDetailListViewModel { get; }
        public ObservableRangeCollection<PickDetailItemViewModel> ArtikelSpeicherListViewModel { get; }

        public ServiceListRequestListViewModel<PicklistenPosInUebersicht, PicklistenPosInOverviewViewModel,
            IGetPicklisteUebersichtServiceRequest> Positions { get; }

        public ExpanderViewModel LagerPlatzExpander { get; }
        public ExpanderViewModel ArtikelInfoExpander { get; }
        public ExpanderViewModel PositionExpander { get; }

        public string LagerPlatzLabelTitle { get; }
        public string ArtikelInfoTitle { get; }
        public string ClearStockTitle { get; }
        public string KeepStockTitle { get; }
        public string SkipButtonTitle { get; }
        public string BoxenButtonTitle { get; }

        public RelayCommand QuickButtonCommand { get; }
        public RelayCommand ClearStockCommand { get; }
        public RelayCommand KeepStockCommand { get; }
        public RelayCommand SkipCommand { get; }
        /// <summary>
        /// Not created in this class. Derived screens can set it, and IsBoxenButtonVisible treats a
        /// missing command as hidden.
        /// </summary>
        public RelayCommand BoxenCommand { get; protected set; }
        public RelayCommand ArtikelInfoCommand { get; }
        public List<QuickButtonViewModel> QuickButtonItems { get; }

        /// <summary>
        /// Separators only appear between groups that are both visible. For example, with item info
        /// and boxes available but no position options, the menu shows, the article-info separator
        /// shows, and the boxes separator stays hidden.
        /// </summary>
        public bool IsMoreButtonVisible => ItemInfoButtonVisible || PickPosOptionsVisible || IsBoxenButtonVisible;
        public bool IsArtikelInfoSeparatorVisible => ItemInfoButtonVisible && (PickPosOptionsVisible || IsBoxenButtonVisible);
        public bool IsBoxenSeparatorVisible => IsBoxenButtonVisible && PickPosOptionsVisible;

        public LagerPlatzViewModel LagerPlatzViewModel
        {
            get => _lagerPlatzViewModel;
            private set => Set(ref _lagerPlatzViewModel, value);
        }

        public IArtikelEingabeViewModel ArtikelEingabeViewModel => ArtikelEingabe;

        public string LagerPlatz
        {
            get => _lagerPlatz;
            private set => Set(ref _lagerPlatz, value);
        }

        public string FirstHandle
        {
            get => _firstHandle;
            private set => Set(ref _firstHandle, value);
        }

        public string FirstHandleLabelTitle
        {
            get => _firstHandleLabelTitle;
            private set => Set(ref _firstHandleLabelTitle, value);
        }

        public string Menge
        {
            get => _menge;
            private set => Set(ref _menge, value);
        }

        public bool IsMengeBestaetigungspflichtig
        {
            get => _isMengeBestaetigungspflichtig;
            private set => Set(ref _isMengeBestaetigungspflichtig, value);
        }

        public string ProgressText
        {
            get => _progressText;
            private set => Set(ref _progressText, value);
        }

        public bool ItemInfoButtonVisible => ArtikelInfoCommand.CanExecute(null);
        public bool PickPosOptionsVisible => ClearStockCommand.CanExecute(null) || KeepStockCommand.CanExecute(null) || SkipCommand.CanExecute(null);
        private bool IsBoxenButtonVisible => BoxenCommand?.CanExecute(null) ?? false;
        #endregion

        #region Functions

        /// <summary>
        /// Reloads the whole screen for PickDomain.CurrendPickPos and does nothing when there is no
        /// position or it has no article. It is called after the current position changes, and also
        /// by UpdateViewToCurrendPickPos.
        /// </summary>
        public virtual void UpdatePickDatenValues()
        {
            var pickDaten = PickDomain.PickDaten;
            var currentPickPos = PickDomain.CurrendPickPos;
            var pickArtikel = currentPickPos?.Artikel;
            if (pickArtikel == null)
            {
                return;
            }

            PickDomain.PickArtikelServiceRequest?.Reset();

            LagerPlatz = currentPickPos.WarenLagerPlatzName;

            // The first identifier becomes the prominent handle with its type label.
            // RefreshArtikelSpeicher lists the rest. On an empty result FirstOrDefault yields a
            // default pair, so FirstHandle becomes null.
            var ordertSpeicher = GetAllPickHandleIdentifiers();
            FirstHandle = ordertSpeicher.FirstOrDefault().Value;
            FirstHandleLabelTitle = _artikelSpeicherTypeFormatter.FormatEnum(ordertSpeicher.FirstOrDefault().Key);
            RefreshArtikelSpeicher(ordertSpeicher);
            // Values that GetIdentifier joined in All mode are split back into single numbers for
            // the detail list. For example, "A, B (x)" becomes "A" and "B (x)".
            PickDetailListViewModel.Identifier = ordertSpeicher.SelectMany(i => i.Value.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries)).ToList();

            ProgressText = LocalizationProvider.Localize("Kommissionierung_Progress_Text", MengeFormatter.FormatMenge(pickDaten.PicklistenPickedMenge), MengeFormatter.FormatMenge(pickDaten.PicklistenMenge));

            // Reset has to come before SetValuesFromArtikel and the quantity settings below, or
            // the reset would clear them again.
            ArtikelEingabe.Reset();

            ArtikelEingabe.SetValuesFromArtikel(pickArtikel);

            var pickAnzahl = currentPickPos.PickAnzahl;
            Menge = _mengeFormatter.FormatMenge(pickAnzahl);
            IsMengeBestaetigungspflichtig = MengenUtils.IsMengeBestaetigungspflichtig(pickAnzahl);
            ArtikelEingabe.MengenEingabeViewModel.HandleMengenSelection(pickAnzahl);
            ArtikelEingabe.GeforderteMenge = pickAnzahl;

            // In mobile mode without a scanner the expected article number is prefilled. Otherwise
            // the field is cleared and the user must scan or type it.
            var isMobileWithoutScanner = UserStateViewModel.UserState.Options.IstPickenMobileOhneScan;
            ArtikelEingabe.SetArtikelNummer(isMobileWithoutScanner ? pickArtikel.Nummer : null);

            // The MHD and batch requirements are set before the valid combinations are loaded for
            // the article.
            ArtikelEingabe.RequiresMhdInput = currentPickPos.IsMhdPflicht;
            ArtikelEingabe.RequiresChargeInput = currentPickPos.IsChargenPflicht;
            SetValidMhdChargeCombinations(pickArtikel);

            ArtikelImageViewModel.Artikel = pickArtikel;

            // Visible expanders reload only if their has-changed checks report a difference. The
            // position list has no such check, so it is flagged changed and reloads whenever it is
            // visible.
            LagerPlatzExpander.RefreshDataIfVisible();
            ArtikelInfoExpander.RefreshDataIfVisible();
            PositionExpander.HasChanged = true;
            PositionExpander.RefreshDataIfVisible();

            SoundPlayService.PlaySound(SoundPlaySound.Ready);
            // Comes last so the location popup opens over a screen that already shows the new
            // position.
            ShowLagerPlatzBestaetigung();
        }

        /// <summary>
        /// If one of this page's popups is still open, its handlers are detached first so that it
        /// no longer calls back into a disposed view model.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (PopupNavigationService.CurrentPageViewModel is MengenBestaetigungViewModel viewModel)
            {
                viewModel.OnCancelled -= MengenBestaetigung_OnCancelled;
                viewModel.OnMengeBestaetigt -= MengenBestaetigung_OnMengeBestaetigt;
            }

            if (PopupNavigationService.CurrentPageViewModel is LagerPlatzBestaetigungViewModel lagerViewModel)
            {
                lagerViewModel.OnLagerplatzBestaetigt -= LagerPlatzBestaetigung_OnLagerPlatzBestaetigt;
                lagerViewModel.OnCancel -= LagerPlatzBestaetigung_OnCancel;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Input events are attached only while the page is visible and detached in OnDisappearing.
        /// The two lists must stay symmetric, or handlers would run twice after the page reappears.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.SetValidMhdChargeCombinations += SetValidMhdChargeCombinations;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToNotDistinctArtikel += ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel;
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.SetValidMhdChargeCombinations -= SetValidMhdChargeCombinations;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.OnStoppedDueToNotDistinctArtikel -= ArtikelEingabeViewModel_OnStoppedDueToNotDistinctArtikel;
        }

        /// <summary>
        /// Bluetooth scanner input goes straight to the article entry, the same as a typed article
        /// number.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        /// <summary>
        /// Supplies the objects that workflows act on. The pick list is wrapped by key, and falls
        /// back to key 0 when no pick data is loaded.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            switch (workflowObjectId)
            {
                case WorkflowObjectId.Artikel:
                    return PickDomain.CurrendPickPos.Artikel;

                case WorkflowObjectId.Pickliste:
                    return new KeyObject(PickDomain.PickDaten?.PicklisteKey ?? 0);

                case WorkflowObjectId.Pick:
                    return PickDomain.CurrendPickPos;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Supplies the objects for the two label template types that this class always registers:
        /// the article for article labels and the location key for location labels.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            switch (mobileVorlagensetTyp)
            {
                case VorlagensetTyp.ArtikelEtikett:
                    return PickDomain.CurrendPickPos.Artikel;

                case VorlagensetTyp.LagerplatzEtikett:
                    return new KeyObject(PickDomain.CurrendPickPos.WarenLagerPlatzKey);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Appends the article and location label types after the caller's types. For example, [X]
        /// becomes [X, ArtikelEtikett, LagerplatzEtikett]. Duplicates are kept.
        /// </summary>
        private static VorlagensetTyp[] ConcatDruckVorlagen(VorlagensetTyp[] druckVorlagensetTyp)
        {
            var vorlagesetTypes = new[]
            {
                VorlagensetTyp.ArtikelEtikett, VorlagensetTyp.LagerplatzEtikett
            };
            if (druckVorlagensetTyp != null)
            {
                return druckVorlagensetTyp.Concat(vorlagesetTypes).ToArray();
            }

            return vorlagesetTypes;
        }

        /// <summary>
        /// Works the same way as ConcatDruckVorlagen for the workflow objects Artikel, Pickliste
        /// and Pick, appended after any the caller passes.
        /// </summary>
        private static WorkflowObjectId[] ConcatWorkflowObjectIds(WorkflowObjectId[] workflowObjectIds)
        {
            var workflowObjects = new[]
            {
                WorkflowObjectId.Artikel, WorkflowObjectId.Pickliste, WorkflowObjectId.Pick
            };
            if (workflowObjectIds != null)
            {
                return workflowObjectIds.Concat(workflowObjects).ToArray();
            }

            return workflowObjects;
        }

        /// <summary>
        /// Formats the title with the pick list number, which is passed as null when no pick data
        /// is loaded.
        /// </summary>
        private void UpdateTitle()
        {
            Title = LocalizationProvider.Localize(
                "Kommissionierung_PickArtikel_Title", PickDomain.PickDaten?.PicklisteNr);
        }

        /// <summary>
        /// Called when the article entry stops because input is wrong or missing for a scanned
        /// article. If that article belongs to another position in the list, the screen switches to
        /// it. If the article is not in the list, or is already the current one, nothing changes.
        /// </summary>
        private void OnStoppedDueToWrongOrMissingInput(Artikel artikel)
        {
            var pckPos = PickDomain.PickDaten.PicklistenPos.FirstOrDefault(p => Equals(p.Artikel, artikel));
            if (pckPos == null || Equals(pckPos, PickDomain.CurrendPickPos))
            {
                return;
            }

            // The "other article" notice is broadcast only when focus is on the MHD/batch
            // selection, where the screen switch would otherwise go unnoticed.
            if (GetCurrentFocusIdentifier() == nameof(ArtikelEingabe.ValidMhdChargeCombinationViewModels))
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("Kommissionierung_AndererArtikel"));
            }

            PickDomain.CurrendPickPos = pckPos;
            UpdateViewToCurrendPickPos();
        }

        /// <summary>
        /// Handles completed input. A null result means nothing valid was entered and is treated as
        /// a shortfall. A scanned article of another position switches to that position and must
        /// then match it exactly. For the current position, only a quantity above the requested one
        /// is rejected here; smaller quantities are judged later in
        /// ContinueWithBuchungArtikelWithBestaetigterMenge.
        /// </summary>
        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            if (buchungArtikel == null)
            {
                MindermengeAlert();
                return;
            }

            // Articles that are not part of the pick list are ignored without any message.
            var pickPos = PickDomain.PickDaten.PicklistenPos.FirstOrDefault(p => Equals(p.Artikel, buchungArtikel.Artikel));
            if (pickPos == null)
            {
                return;
            }

            if (!Equals(pickPos, PickDomain.CurrendPickPos))
            {
                // The current position is switched before any check runs. The error branches below
                // therefore redraw the screen for the newly scanned position, not the previous
                // one.
                PickDomain.CurrendPickPos = pickPos;

                if (MengenUtils.IsZero(buchungArtikel.ArtikelInfo.Stueckzahl))
                {
                    MindermengeAlert();
                    return;
                }

                // For a switched position the quantity must equal its PickAnzahl exactly. For
                // example, if the position asks for 5 and 3 were entered, an error is shown and
                // nothing is booked.
                if (buchungArtikel.ArtikelInfo.Stueckzahl != pickPos.PickAnzahl)
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error,
                        LocalizationProvider.Localize("Kommissionierung_AndererArtikel_MengeMismatch"));
                    UpdateViewToCurrendPickPos();
                    return;
                }

                if (pickPos.Artikel.IsChargeOrMhdArtikel())
                {
                    // The entered batch, MHD and subset number must together match one of the
                    // position's valid combinations, and that combination must hold at least the
                    // entered quantity.
                    var validCombination = pickPos.ValidMhdChargeCombinations.FirstOrDefault(c =>
                        c.Charge == buchungArtikel.ArtikelInfo.Charge &&
                        c.Mhd == buchungArtikel.ArtikelInfo.Mhd &&
                        c.SubsetNumber == buchungArtikel.ArtikelInfo.SubsetNumber);
                    if (validCombination == null)
                    {
                        TextBroadcastService.Broadcast(TextBroadcastType.Error,
                            LocalizationProvider.Localize("Kommissionierung_AndererArtikel_MhdChargeMismatch"));
                        UpdateViewToCurrendPickPos();
                        return;
                    }

                    if (validCombination.AnzahlVerfuegbar < buchungArtikel.ArtikelInfo.Stueckzahl)
                    {
                        TextBroadcastService.Broadcast(TextBroadcastType.Error,
                            LocalizationProvider.Localize("Kommissionierung_AndererArtikel_MhdCharge_MengeMismatch"));
                        UpdateViewToCurrendPickPos();
                        return;
                    }
                }

                TextBroadcastService.Broadcast(TextBroadcastType.Info, LocalizationProvider.Localize("Kommissionierung_AndererArtikel"));
            }
            else if (buchungArtikel.ArtikelInfo.Stueckzahl > pickPos.PickAnzahl)
            {
                var message = LocalizationProvider.Localize("Kommissionierung_Menge_Gt_PickMenge");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, message);
                return;
            }

            // The picked data is stored on the domain before the hint and confirmation steps,
            // which later read or finish it.
            PickDomain.PickArtikelInfo = new PickArtikelInfo(pickPos.Key, buchungArtikel.ArtikelInfo, ArtikelEingabe.ArtikelNummer);
            ShowHinweisMessage(pickPos.Artikel, () =>
            {
                // A confirmation popup is needed only if the user option asks for it and
                // MengenUtils marks this quantity as needing confirmation. Otherwise the booking
                // goes straight on.
                if (UserStateViewModel.UserState.Options.IstPickenMobileMengeBestaetigen &&
                    MengenUtils.IsMengeBestaetigungspflichtig(buchungArtikel.ArtikelInfo.Stueckzahl))
                {
                    ShowMengenBestaetigung(buchungArtikel);
                }
                else
                {
                    ContinueWithBuchungArtikelWithBestaetigterMenge(buchungArtikel);
                }
            });
        }

        /// <summary>
        /// UpdatePickDatenValues resets the article entry, so the typed article number is saved
        /// first and put back afterwards.
        /// </summary>
        private void UpdateViewToCurrendPickPos()
        {
            var artikelNummer = ArtikelEingabe.ArtikelNummer;
            UpdatePickDatenValues();
            ArtikelEingabe.SetArtikelNummer(artikelNummer);
        }

        /// <summary>
        /// Final quantity check before the pick is finished. Zero always counts as a shortfall. A
        /// quantity below the minimum counts as one only in List mode, because &amp;&amp; binds
        /// tighter than ||. For example, with 10 requested and 7 entered, List mode opens the
        /// shortfall sheet while Manual mode finishes the pick.
        /// </summary>
        private void ContinueWithBuchungArtikelWithBestaetigterMenge(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            var pcikPos = PickDomain.CurrendPickPos;
            if (pcikPos == null)
            {
                return;
            }

            // For partial-quantity articles the minimum is the current count of the selected
            // MHD/batch combination rather than the requested pick quantity.
            var minMenge = pcikPos.Artikel.IsTeilmengenArtikel ? ArtikelEingabe.SelectedMhdChargeCombination.DefinedModel.StueckzahlAktuell : pcikPos.PickAnzahl;
            var stueckzahl = buchungArtikel.ArtikelInfo.Stueckzahl;
            if (MengenUtils.IsZero(stueckzahl) || stueckzahl < minMenge && ArtikelEingabe.MengenEingabeViewModel.CurrentMengenMode == MengenEingabeMode.List)
            {
                MindermengeAlert();
                return;
            }

            PickDomain.PickArtikelFinished();
        }

        private void ShowMengenBestaetigung(WarenBuchungArtikel<Artikel, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            // Returns early while this popup is already on its way to the screen, so that a second
            // completion cannot stack another one.
            if (PopupNavigationService.IsAboutToDisplayPopup<MengenBestaetigungViewModel>("Kommissionierung.MengenBestaetigung"))
            {
                return;
            }

            var viewModel = CreateViewModel<MengenBestaetigungViewModel>();

            // Wird für die Eingabe benötigt
            ConfigureArtikelEingabe(viewModel.ArtikelEingabe);

            // These handlers are detached again in HideMengenBestaetigung or in Dispose.
            viewModel.OnCancelled += MengenBestaetigung_OnCancelled;
            viewModel.OnMengeBestaetigt += MengenBestaetigung_OnMengeBestaetigt;
            viewModel.Lagerplatz = LagerPlatz;
            viewModel.BuchungArtikel = buchungArtikel;
            viewModel.SetFocusToDesiredIdentifier();
            viewModel.BroadcastMenge();
            PopupNavigationService.DisplayPopup("Kommissionierung.MengenBestaetigung", viewModel);
        }

        /// <summary>
        /// Acts only if the top popup really is the quantity confirmation. Handlers are detached
        /// before closing so that the closed popup cannot fire again.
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
        /// Opens the location confirmation only when the user option is active, there is a current
        /// position, and no location has been confirmed yet or the last confirmed one differs.
        /// </summary>
        private void ShowLagerPlatzBestaetigung()
        {
            if (PopupNavigationService.IsAboutToDisplayPopup<LagerPlatzBestaetigungViewModel>(
                    "Kommissionierung.LagerPlatzBestaetigung"))
            {
                return;
            }

            if (UserStateViewModel.UserState.Options.IstLagerplatzBestaetigenActive)
            {
                // The null-conditional expression yields null when nothing has been confirmed yet,
                // and "is false" does not match null, so the separate null test covers that case.
                // For example, after confirming "A-01" the popup stays closed for "a-01" and
                // reopens for "A-02".
                if (_latestLagerPlatzFromBestaetigung?.ToLower().Equals(LagerPlatz?.ToLower()) is false || _latestLagerPlatzFromBestaetigung == null)
                {
                    if (PickDomain.CurrendPickPos != null)
                    {
                        var viewModel = CreateViewModel<LagerPlatzBestaetigungViewModel>();
                        viewModel.PickDomain = PickDomain;
                        viewModel.SetFocusToDesiredIdentifier();
                        viewModel.OnLagerplatzBestaetigt += LagerPlatzBestaetigung_OnLagerPlatzBestaetigt;
                        viewModel.OnCancel += LagerPlatzBestaetigung_OnCancel;
                        PopupNavigationService.DisplayPopup("Kommissionierung.LagerPlatzBestaetigung", viewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Remembers the location entered in the popup before closing it. That value is what
        /// suppresses the popup for later positions at the same location.
        /// </summary>
        private void HideLagerPlatzBestaetigung()
        {
            if (PopupNavigationService.CurrentPageViewModel is LagerPlatzBestaetigungViewModel viewModel)
            {
                _latestLagerPlatzFromBestaetigung = viewModel.LagerPlatz;
                viewModel.OnLagerplatzBestaetigt -= LagerPlatzBestaetigung_OnLagerPlatzBestaetigt;
                viewModel.OnCancel -= LagerPlatzBestaetigung_OnCancel;
                PopupNavigationService.ClosePopup();
            }
        }

        /// <summary>
        /// Cancelling the location confirmation also leaves the picking screen by one page.
        /// </summary>
        private void LagerPlatzBestaetigung_OnCancel()
        {
            HideLagerPlatzBestaetigung();
            NavigationService.GoBack(1);
        }

        private void LagerPlatzBestaetigung_OnLagerPlatzBestaetigt()
        {
            HideLagerPlatzBestaetigung();
        }

        /// <summary>
        /// Loads the position's valid MHD/batch combinations into the article entry. It is also
        /// called by the entry's own event. It does nothing for articles without batch or MHD, or
        /// when combinations are already loaded and either the first one has key 0, belongs to this
        /// article, or one is already selected.
        /// </summary>
        private void SetValidMhdChargeCombinations(Artikel artikel)
        {
            var currentValidCombinations = ArtikelEingabe.ValidMhdChargeCombinations;
            if (!artikel.IsChargeOrMhdArtikel() ||
                (currentValidCombinations != null && currentValidCombinations.Any() &&
                 (currentValidCombinations.First().Key == 0 ||
                  currentValidCombinations.First().Key == artikel.Key ||
                  ArtikelEingabe.SelectedMhdChargeCombination.DefinedModel != null)))
            {
                return;
            }

            var pickPos = PickDomain.PickDaten.PicklistenPos.FirstOrDefault(p => Equals(p.Artikel, artikel));
            ArtikelEingabe.ValidMhdChargeCombinations =
                pickPos?.ValidMhdChargeCombinations.Select(v => v.Map(artikel)).ToList();
            var selectedCombination = pickPos?.SelectedMhdChargeCombination?.Map(artikel);
            var viewModels = ArtikelEingabe.ValidMhdChargeCombinationViewModels;
            // The position's preselected combination is chosen again among the new view models by
            // equality of their mapped models.
            if (selectedCombination != null && viewModels?.Count > 0)
            {
                ArtikelEingabe.SelectedMhdChargeCombination =
                    viewModels.FirstOrDefault(v => v.DefinedModel?.Equals(selectedCombination) ?? false);
            }
        }

        /// <summary>
        /// Used for both the main entry and the confirmation popup's entry. List mode is the
        /// default, and List and Manual are the only modes allowed. The minimum quantity is 0 so
        /// that an empty pick reaches the shortfall handling. Resetting combinations on a changed
        /// article number is disabled because this class manages them.
        /// </summary>
        private void ConfigureArtikelEingabe(StandardArtikelEingabeViewModel artikelEingabe)
        {
            artikelEingabe.MengenEingabeViewModel.SetDefaultMengenEingabeMode(MengenEingabeMode.List);
            artikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(
                MengenEingabeMode.List,
                MengenEingabeMode.Manual
            );
            artikelEingabe.LoadedArtikelContainer = this;
            artikelEingabe.DoCheckForMhdLizenz = false;
            artikelEingabe.MengenEingabeViewModel.MinMenge = 0;
            artikelEingabe.ResetValidMhdChargeCombinationsWhenArtikelNummerChanged = false;
            artikelEingabe.ResetEnableMengenEingabeWhenArtikelNummerChanged = false;

            // The insert command copies the displayed first handle into the article number field.
            // Derived screens decide through CanInsertInArtikelNummerEntry when this is allowed.
            artikelEingabe.InsertInArtikelNummerEntryCommand = CreateCommand(
                InsertInArtikelNummerEntry,
                CanInsertInArtikelNummerEntry,
                nameof(InsertInArtikelNummerEntry));
        }
        protected abstract bool CanInsertInArtikelNummerEntry();

        public void InsertInArtikelNummerEntry()
        {
            ArtikelEingabe.SetArtikelNummer(FirstHandle);
        }

        /// <summary>
        /// Makes sure PickArtikelInfo belongs to the current position. An existing entry for the
        /// same position key is kept, so quantities already recorded in ArtikelEingabe_OnFinished
        /// survive. Otherwise an empty one is created.
        /// </summary>
        private void CreateCurrendPickArtikelInfo()
        {
            var posKey = PickDomain.CurrendPickPos.Key;
            if (PickDomain.PickArtikelInfo?.PicklistePosKey != posKey)
            {
                PickDomain.PickArtikelInfo = new PickArtikelInfo(posKey);
            }
        }

        private void ClearStock()
        {
            CreateCurrendPickArtikelInfo();
            ContinueWithMindermengenHandling(PickArtikelMindermengenHandling.Ausbuchen);
        }

        private void KeepStock()
        {
            CreateCurrendPickArtikelInfo();
            ContinueWithMindermengenHandling(PickArtikelMindermengenHandling.NichtAusbuchen);
        }

        /// <summary>
        /// Builds the shortfall choices. Booking out is offered only if the domain allows clearing
        /// stock, and keeping stock is always offered. Another MHD/batch is offered only for batch
        /// or MHD articles that have more than one valid combination and a recorded quantity above
        /// zero.
        /// </summary>
        private void MindermengeAlert()
        {
            CreateCurrendPickArtikelInfo();

            var artikel = PickDomain.CurrendPickPos.Artikel;
            var anotherMhdChargeAvailable =
                (artikel.IsChargeArtikel || artikel.IsMhdArtikel) &&
                ArtikelEingabe.ValidMhdChargeCombinations?.Count > 1 &&
                PickDomain.PickArtikelInfo.Stueckzahl > decimal.Zero;

            var buttons = new List<ActionSheetButton>();
            if (PickDomain.ClearStockAvalible())
            {
                buttons.Add(new ActionSheetButton(
                    LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Ausbuchen"),
                    ClearStock
                ));
            }
            buttons.Add(new ActionSheetButton(
                LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Nicht_Ausbuchen"),
                KeepStock
            ));

            if (anotherMhdChargeAvailable)
            {
                buttons.Add(new ActionSheetButton(
                    LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_AnderesMhdCharge"),
                    AnderesMhdCharge
                ));
            }

            // With only "keep stock" available, it runs directly without showing a sheet. For
            // example, if clearing is not allowed and there is no other combination, the shortfall
            // is booked as not cleared right away.
            if (buttons.Count == 1)
            {
                buttons.First().Action.Invoke();
            }
            else
            {
                var title = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Title");
                var cancel = LocalizationProvider.Localize("Kommissionierung_PickArtikel_Mindermenge_Cancel");
                ActionSheetService.DisplayActionSheet(title, new ActionSheetButton(cancel), null, buttons.ToArray());
            }
        }

        /// <summary>
        /// Finishes the pick with the quantity recorded so far and marks the missing rest to be
        /// taken from another MHD or batch.
        /// </summary>
        private void AnderesMhdCharge()
        {
            PickDomain.PickArtikelInfo.FehlmengenHandling = PickArtikelFehlmengenHandling.AnderesMhdCharge;
            PickDomain.PickArtikelFinished();
        }

        /// <summary>
        /// Requires PickDomain.PickArtikelInfo to exist, which is why ClearStock and KeepStock
        /// create it first. The subset number of the current input is passed along to the domain's
        /// shortfall booking.
        /// </summary>
        private void ContinueWithMindermengenHandling(PickArtikelMindermengenHandling handling)
        {
            PickDomain.PickArtikelInfo.MindermengenHandling = handling;
            PickDomain.Fehlmenge(ArtikelEingabe.SubsetNumber);
        }

        /// <summary>
        /// Replaces any recorded info for the position with a fresh entry marked as skipped, then
        /// finishes the pick.
        /// </summary>
        private void Skip()
        {
            var pickPos = PickDomain.CurrendPickPos;
            if (pickPos is null)
            {
                return;
            }
            
            PickDomain.PickArtikelInfo = new PickArtikelInfo(pickPos.Key)
            {
                MindermengenHandling = PickArtikelMindermengenHandling.Ueberspringen
            };
            PickDomain.PickArtikelFinished();
        }

        private void ExecuteArtikelInfoCommand()
        {
            _applicationController.ShowArtikelInformationen(PickDomain.CurrendPickPos.Artikel);
        }

        /// <summary>
        /// Returns the display text for one identifier type of the current position. Name returns
        /// the article name. Other types filter the position's storage entries, return an empty
        /// string when there are none, and apply the First, Last or All setting.
        /// </summary>
        private string GetIdentifier(ArtikelSpeicherType type)
        {
            var posi = PickDomain.CurrendPickPos;
            if (type == ArtikelSpeicherType.Name)
            {
                return posi.Artikel.Name;
            }

            var allSpeicherWithType = posi.ArtikelSpeicherList.Where(s => s.TypeId == type).ToList();
            if (!allSpeicherWithType.Any())
            {
                return string.Empty;
            }

            switch (SettingsData.IdentifierHandling)
            {
                case IdentifierHandling.First:
                    return GetNumber(allSpeicherWithType.First());

                case IdentifierHandling.Last:
                    return GetNumber(allSpeicherWithType.Last());

                // All joins at most IdentifierRange numbers with ", ". UpdatePickDatenValues
                // splits them again on exactly that separator.
                case IdentifierHandling.All:
                    return string.Join(", ", allSpeicherWithType
                        .Take(SettingsData.IdentifierRange)
                        .Select(GetNumber));

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Ermittelt alle Kommissionierhandles. Wenn es keine vom im Setting definierten Typ gibt wird alternativ der nächste Typ in der Reihenfolge genommen. 
        /// </summary>
        /// <returns>Dictionary mit Kommissionierhandles geordnet nach Type</returns>
        private Dictionary<ArtikelSpeicherType, string> GetAllPickHandleIdentifiers()
        {
            // Takes the first NumberOfIdentifiers types in settings order and keeps those with a
            // value. If none has a value, it falls back to the first non-empty type after them,
            // and only that one. For example, with order [A, B, C], a count of 2 and only C
            // filled, the result is {C}.
            var ordertSpeicher = SettingsData.GetAllPickHandleSorted();
            var rang = SettingsData.NumberOfIdentifiers;

            var dictionary = new Dictionary<ArtikelSpeicherType, string>();
            foreach (var speicher in ordertSpeicher.Take(rang))
            {
                var idendtifer = GetIdentifier(speicher);
                if (!string.IsNullOrEmpty(idendtifer))
                {
                    dictionary.Add(speicher, idendtifer);
                }
            }

            if (dictionary.Count == 0)
            {
                foreach (var speicher in ordertSpeicher.Skip(rang))
                {
                    var idendtifer = GetIdentifier(speicher);
                    if (!string.IsNullOrEmpty(idendtifer))
                    {
                        dictionary.Add(speicher, idendtifer);
                        break;
                    }
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Appends the formatted factor in parentheses when MengenUtils marks it as needing
        /// confirmation, so the number shows which pack size it stands for.
        /// </summary>
        private string GetNumber(ArtikelSpeicherMitFaktor speicher)
        {
            if (MengenUtils.IsMengeBestaetigungspflichtig(speicher.Faktor))
            {
                return speicher.Nummer + " (" + _mengeFormatter.FormatMenge(speicher.Faktor) + ")";
            }

            return speicher.Nummer;
        }

        /// <summary>
        /// Builds a new location view model for the current position's location key, using 0 when
        /// there is no position.
        /// </summary>
        private void RefreshLagerViewModel()
        {
            var lagerId = PickDomain.CurrendPickPos?.WarenLagerPlatzKey ?? 0;
            LagerPlatzViewModel =
                CreateSubViewModel<LagerPlatzViewModel>(new WarenLagerPlatz { Key = lagerId });
        }

        /// <summary>
        /// Reports a change only when the position has a real location key (above 0) and its name
        /// differs from the location view model that is displayed.
        /// </summary>
        private bool LagerPlatzViewModelHasChanged()
        {
            var posLagerPlatzId = PickDomain.CurrendPickPos?.WarenLagerPlatzKey ?? 0;
            var posLagerName = PickDomain.CurrendPickPos?.WarenLagerPlatzName ?? string.Empty;
            if (posLagerPlatzId > 0)
            {
                return LagerPlatzViewModel?.Name != posLagerName;
            }

            return false;
        }

        /// <summary>
        /// Records the article and location key being shown so that PickDetailsHasChanged can
        /// detect a later switch.
        /// </summary>
        private void RefreshPickDetails()
        {
            PickDetailListViewModel.PickDomain = PickDomain;
            _pickDetailsArtikel = PickDomain.CurrendPickPos?.Artikel;
            _pickDetailsLagerPlatzKey = PickDomain.CurrendPickPos?.WarenLagerPlatzKey;
            PickDetailListViewModel.Refresh();
        }

        private bool PickDetailsHasChanged()
        {
            var pos = PickDomain.CurrendPickPos;

            if (pos != null)
            {
                return !pos.Artikel.Equals(_pickDetailsArtikel) ||
                       !Equals(pos.WarenLagerPlatzKey, _pickDetailsLagerPlatzKey);
            }

            return false;
        }

        /// <summary>
        /// The first identifier is already shown as FirstHandle, so only the second and later ones
        /// become list items. With fewer than two, the list is emptied.
        /// </summary>
        private void RefreshArtikelSpeicher(Dictionary<ArtikelSpeicherType, string> ordertSpeicher)
        {
            var childs = new List<PickDetailItemViewModel>();
            if (ordertSpeicher.Count >= 2)
            {
                foreach (var speicher in ordertSpeicher.Skip(1))
                {
                    var detail = CreateViewModel<PickDetailItemViewModel>();
                    detail.Value = speicher.Value;
                    detail.Key = _artikelSpeicherTypeFormatter.FormatEnum(speicher.Key);
                    childs.Add(detail);
                }
            }

            ArtikelSpeicherListViewModel.ReplaceRange(childs, true);
        }

        /// <summary>
        /// Loads the pick list's positions with the domain's sort options. Nothing loads when no
        /// pick list key above 0 is present.
        /// </summary>
        private void RefreshPositions()
        {
            var pickliste = PickDomain.PickDaten?.PicklisteKey ?? 0;
            if (pickliste > 0)
            {
                Positions.ServiceListRequest.PicklisteId = pickliste;
                Positions.ServiceListRequest.PicklistenSortOptions = PickDomain.SortOptions;
                Positions.Refresh();
            }
        }

        /// <summary>
        /// With hints and the confirmation option on, the continuation runs only when the alert is
        /// closed, and the return stops it from running twice. Without the option, the hints are
        /// broadcast joined by ". " and the continuation runs at once.
        /// </summary>
        private void ShowHinweisMessage(Artikel artikel, Action contuneAction)
        {
            if (artikel.Hinweise?.Count > 0)
            {
                if (UserStateViewModel.UserState.Options.VersandHinweisBestaetigen)
                {
                    var title = LocalizationProvider.Localize("Kommissionierung_Hinweise_Title");
                    var ok = LocalizationProvider.Localize("Kommissionierung_Hinweise_CloseButton_Title");
                    var message = artikel.GetHinweisMessage();
                    AlertService.DisplayAlert(title, message, ok, contuneAction);
                    return;
                }
                else
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Info, artikel.GetHinweisMessage(". "));
                }
            }
            contuneAction.Invoke();
        }

        /// <summary>
        /// A function belongs in the "more" menu only if it is permitted and no quick button for it
        /// shows its title. For example, a Skip quick button with a visible title disables
        /// SkipCommand, which hides it from the menu.
        /// </summary>
        protected bool MoreButtonAvalible(QuickButtonPickProzess type)
        {
            if (HasRight(type))
            {
                return !(QuickButtonItems.FirstOrDefault(q => q.QuickButton.Type == type)?.TitleVisible ?? false);
            }

            return false;
        }

        private void ExecuteQuickButtonCommand(object obj)
        {
            if (obj is QuickButtonViewModel viewModel)
            {
                GetQuickButtonCommand(viewModel.QuickButton.Type).Execute(null);
            }
        }

        private RelayCommand GetQuickButtonCommand(QuickButtonPickProzess type)
        {
            switch (type)
            {
                case QuickButtonPickProzess.ArtikelInfo:
                    return ArtikelInfoCommand;

                case QuickButtonPickProzess.ClearStock:
                    return ClearStockCommand;

                case QuickButtonPickProzess.KeepStock:
                    return KeepStockCommand;

                case QuickButtonPickProzess.Skip:
                    return SkipCommand;

                case QuickButtonPickProzess.BoxenButton:
                    return BoxenCommand;

                case QuickButtonPickProzess.Empty:
                default:

                    return null;
            }
        }

        /// <summary>
        /// Creates quick buttons in settings order, leaving out types that HasRight refuses. Each
        /// one is watched so that a change in title visibility can update the related command.
        /// </summary>
        private List<QuickButtonViewModel> GetQuickButtons()
        {
            var result = new List<QuickButtonViewModel>();
            if (SettingsData?.QuickButtons?.Count > 0)
            {
                foreach (var quickButtonType in SettingsData.QuickButtons)
                {
                    if (HasRight(quickButtonType.Type))
                    {
                        var vm = CreateSubViewModel<QuickButtonViewModel>(quickButtonType);
                        vm.PropertyChanged += QuickButtonViewModel_OnPropertyChanged;
                        result.Add(vm);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The boxes button is allowed only when the domain is a rolling picking run. Clearing
        /// stock depends on the domain, and Empty or unknown types are never allowed.
        /// </summary>
        private bool HasRight(QuickButtonPickProzess quickButtonType)
        {
            switch (quickButtonType)
            {
                case QuickButtonPickProzess.ClearStock:
                    return PickDomain.ClearStockAvalible();

                case QuickButtonPickProzess.BoxenButton:
                    return PickDomain is CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung.RollendeKommissionierung;

                case QuickButtonPickProzess.ArtikelInfo:
                case QuickButtonPickProzess.KeepStock:
                case QuickButtonPickProzess.Skip:
                    return true;

                case QuickButtonPickProzess.Empty:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Finds loaded pick list articles whose storage numbers match the input, ignoring case
        /// under the current culture. One entry is kept per article key and factor. Null input or
        /// an empty list gives an empty result.
        /// </summary>
        public List<Artikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            var foundArtikelList = new List<Artikel>();

            if (artikelNummer == null)
            {
                return foundArtikelList;
            }

            var positionen = PickDomain?.PickDaten?.PicklistenPos;

            if (positionen == null || positionen.Count == 0)
            {
                return foundArtikelList;
            }

            foreach (var picklistenPosition in positionen)
            {
                foreach (var speicher in picklistenPosition?.ArtikelSpeicherList?.Where(s =>
                             string.Equals(s.Nummer, artikelNummer, StringComparison.CurrentCultureIgnoreCase))
                         ?? Enumerable.Empty<ArtikelSpeicherMitFaktor>())
                {
                    if (!foundArtikelList.Any(a => a.Key == picklistenPosition.Artikel?.Key &&
                                                   MengenUtils.IsMengeEqualTo(a.Faktor, speicher.Faktor)))
                    {
                        if (picklistenPosition.Artikel is { } matchedArtikel)
                        {
                            // The storage entry's factor is written onto the position's own
                            // Artikel instance before it is added, so the caller receives the pack
                            // factor that matched.
                            matchedArtikel.Faktor = speicher.Faktor;
                            foundArtikelList.Add(matchedArtikel);
                        }
                    }
                }
            }

            return foundArtikelList;
        }
        /// <summary>
        /// TitleVisible feeds MoreButtonAvalible, so a change re-evaluates that command's
        /// CanExecute and the menu and separator visibility bound to it.
        /// </summary>
        private void QuickButtonViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is QuickButtonViewModel viewModel)
            {
                switch (e.PropertyName)
                {
                    case (nameof(viewModel.TitleVisible)):
                        GetQuickButtonCommand(viewModel.QuickButton.Type).OnCanExecuteChanged();
                        OnPropertyChanged(nameof(IsMoreButtonVisible));
                        OnPropertyChanged(nameof(IsBoxenSeparatorVisible));
                        OnPropertyChanged(nameof(IsArtikelInfoSeparatorVisible));
                        break;
                }
            }
        }
        #endregion
    }
}
