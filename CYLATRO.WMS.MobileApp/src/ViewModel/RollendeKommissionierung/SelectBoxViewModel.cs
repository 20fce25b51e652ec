/*
 * Handles box selection during rolling picking, where the picker confirms which box on the cart
 * receives the current pick position. Each time the page appears, the title, quantity, instruction
 * and button texts are recomputed from the shared IRollendeKommissionierung state, and the box
 * list is refreshed. The scanned or typed box id is matched without regard to case against the box
 * places of the current pick position. A match is reported through SelectBoxFinished. Hooks of
 * GeneralSelectBoxViewModel supply the objects for label printing and workflow lookups, and the
 * key of the target cart.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung
{
    public class SelectBoxViewModel : GeneralSelectBoxViewModel
    {
        #region Fields

        private readonly IMengeFormatter _mengeFormatter;

        private string _instruction;
        private string _confirmationButtonTitle;
        private string _menge;
        private bool _isMengeBestaetigungspflichtig;

        private string _boxName;

        #endregion

        #region Constructors

        public SelectBoxViewModel(
            IPageViewModelParams parameters, 
            IRollendeKommissionierung rollendeKommissionierung,
            IMengeFormatter mengeFormatter,
            IFindBoxByName boxByNameServiceRequest)
            : base(parameters, boxByNameServiceRequest, new[]
                                                        {
                                                            VorlagensetTyp.Boxenetiketten,
                                                            VorlagensetTyp.Versandetikett,
                                                            VorlagensetTyp.ArtikelEtikett
                                                        },
                new[] { WorkflowObjectId.Auftrag, WorkflowObjectId.Artikel, WorkflowObjectId.Pickliste, WorkflowObjectId.Pick })
        {
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            // RollendeKommissionierung must be set before BoxenCommand is created, since the
            // command is bound to one of its methods.
            RollendeKommissionierung = rollendeKommissionierung ?? throw new ArgumentNullException(nameof(rollendeKommissionierung));

            DoPlayReadySoundOnAppearing = true;

            BoxIdTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_BoxId");
            SubmitButtonText = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Submit_Button_Title");
            BoxenButtonTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Boxen_Button_Title");
            BoxenCommand = CreateCommand(RollendeKommissionierung.BoxenRequested, nameof(BoxenCommand));
            ConfirmationCommand = CreateCommand(ConfirmNextBox, nameof(ConfirmationCommand));

            // The sub view model shares the same picking state, so both views show the same
            // current position.
            PickBoxListViewModel = CreateSubViewModel<PickBoxListViewModel>(rollendeKommissionierung);
        }

        #endregion

        #region Properties

        public IRollendeKommissionierung RollendeKommissionierung { get; }

        public string SubmitButtonText { get; protected set; }

        public string BoxenButtonTitle { get; }

        public RelayCommand BoxenCommand { get; }

        public RelayCommand ConfirmationCommand { get; }

        public PickBoxListViewModel PickBoxListViewModel { get; }

        public string ConfirmationButtonTitle
        {
            get => _confirmationButtonTitle;
            private set => Set(ref _confirmationButtonTitle, value, nameof(ConfirmationButtonTitle));
        }

        public string Menge
        {
            get => _menge;
            private set => Set(ref _menge, value, nameof(Menge));
        }

        public bool IsMengeBestaetigungspflichtig
        {
            get => _isMengeBestaetigungspflichtig;
            private set => Set(ref _isMengeBestaetigungspflichtig, value, nameof(IsMengeBestaetigungspflichtig));
        }

        public string Instruction
        {
            get => _instruction;
            protected set => Set(ref _instruction, value, nameof(Instruction));
        }

        public string BoxName
        {
            get => _boxName;
            set => Set(ref _boxName, value, nameof(BoxName));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The entered box id is cleared after the base reset, so a new scan starts from an empty
        /// field.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            BoxId = string.Empty;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The base runs first, and then the displayed values are rebuilt from the current pick
        /// position. This way a return to the page shows the position as it is now.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            UpdateValues();
            PickBoxListViewModel.UpdatePositions();
        }

        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            switch (workflowObjectId)
            {
                case WorkflowObjectId.Auftrag:
                    // Without a current position or box place, the lookup falls back to a
                    // KeyObject with key 0 instead of null.
                    return new KeyObject(RollendeKommissionierung?.CurrendPickPos?.BoxPlatz?.FirstOrDefault()?.AuftragKey ?? 0);
                case WorkflowObjectId.Artikel:
                    return RollendeKommissionierung?.CurrendPickPos.Artikel;
                case WorkflowObjectId.Pickliste:
                    return new KeyObject(RollendeKommissionierung?.PickDaten?.PicklisteKey ?? 0);
                case WorkflowObjectId.Pick:
                    return RollendeKommissionierung?.CurrendPickPos;
                default:
                    return base.GetCurrentObjekt(workflowObjectId);
            }
        }

        /// <summary>
        /// Each listed template type reads from the first box place of the current pick position or
        /// its article. Any other type goes to the base.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            switch (mobileVorlagensetTyp)
            {
                case VorlagensetTyp.Versandetikett:
                    return new KeyObject(RollendeKommissionierung?.CurrendPickPos?.BoxPlatz?.FirstOrDefault()?.AuftragKey ?? 0);
                case VorlagensetTyp.ArtikelEtikett:
                    return RollendeKommissionierung?.CurrendPickPos.Artikel;
                case VorlagensetTyp.Boxenetiketten:
                    return RollendeKommissionierung?.CurrendPickPos?.BoxPlatz?.FirstOrDefault();
            }

            return base.GetCurrentObjekt(mobileVorlagensetTyp);
        }

        protected override string GetBoxPlatzName()
        {
            // Returns null when there is no current pick position or it has no box place; the
            // title and instruction then get a null name.
            return RollendeKommissionierung.CurrendPickPos?.BoxPlatz?.FirstOrDefault()?.BoxPlatzId;
        }

        /// <summary>
        /// The comparison lowercases both sides. With an empty or unknown id, FirstOrDefault gives
        /// null, the pattern match fails and nothing is reported.
        /// </summary>
        protected override void ConfirmBox()
        {
            var boxIdImput = BoxId?.ToLower();
            var boxKey = RollendeKommissionierung?.CurrendPickPos?.BoxPlatz?.FirstOrDefault(b => b.BoxPlatzId.ToLower() == boxIdImput)?.Key;

            if (boxKey is int key)
            {
                RollendeKommissionierung.SelectBoxFinished(key);
            }
        }

        protected override void SwapBoxen()
        {
            // Uses the box found by the base's name lookup instead of the box places of the
            // current position.
            RollendeKommissionierung.SelectBoxFinished(BoxByNameServiceRequestResult.Key);
        }

        protected override int GetZielBoxenPlatzKey()
        {
            return RollendeKommissionierung.Kommissionierwagen.Key;
        }

        /// <summary>
        /// Only box places whose status is below InBox count as a match, so a box that has already
        /// received the position is rejected. Without a current position the result is false.
        /// </summary>
        protected override bool EqualsBox(string boxIdImput)
        {
            var boxIdToLower = boxIdImput.ToLower();

            return RollendeKommissionierung?.CurrendPickPos?.BoxPlatz?.Any(b => b.BoxPlatzId.ToLower() == boxIdToLower && (b.Status < PicklistenPositionStatus.InBox)) ?? false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The shown quantity is capped at the ordered quantity of the first box place. Picked 5
        /// and ordered 3 gives 3. Without a box place the ordered quantity is 0, so menge is
        /// Math.Min(picked, 0).
        /// </summary>
        private void UpdateValues()
        {
            var bestand = RollendeKommissionierung.PickedMenge;
            var bestellMenge = RollendeKommissionierung.CurrendPickPos?.BoxPlatz?.FirstOrDefault()?.AuftragMenge ?? 0;

            var menge = Math.Min(bestand, bestellMenge);

            var artikelnummer = RollendeKommissionierung.CurrendPickPos?.Artikel.Nummer;
            var boxPlatzName = GetBoxPlatzName();

            Title = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Title", boxPlatzName);
            Menge = _mengeFormatter.FormatMenge(menge);
            // The same capped quantity decides whether the quantity must be confirmed, so the
            // check and the displayed number always agree.
            IsMengeBestaetigungspflichtig = MengenUtils.IsMengeBestaetigungspflichtig(menge);
            Instruction = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Instruction",
                menge, artikelnummer, boxPlatzName);
            ConfirmationButtonTitle = LocalizationProvider.Localize("RollendeKommissionierung_SelectBox_Confirmation_Button_Title", boxPlatzName);
            BoxName = boxPlatzName;
        }

        /// <summary>
        /// Confirms the first box place of the current position directly, without a scanned id.
        /// Nothing happens when there is none.
        /// </summary>
        private void ConfirmNextBox()
        {
            var boxPlatzKey = RollendeKommissionierung?.CurrendPickPos?.BoxPlatz?.FirstOrDefault()?.Key;

            if (boxPlatzKey is int key)
            {
                RollendeKommissionierung.SelectBoxFinished(key);
            }
        }

        #endregion
    }
}
