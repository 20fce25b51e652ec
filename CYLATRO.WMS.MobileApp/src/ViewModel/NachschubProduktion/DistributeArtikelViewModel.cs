/*
 * Lets the user distribute the open replenishment positions of a pick list, either to their target
 * location or to a selected box. Positions are fetched once through the service request when the
 * domain has none, and are stored on the domain. Each later appearance rebuilds the list from that
 * stored data. The embedded article input calls back into this class to resolve scanned numbers
 * against the open positions. When the input finishes, the class picks the matching position,
 * checks the quantity and hands the booking to the domain. Event subscriptions are added in
 * OnAppearing and removed in OnDisappearing, so handlers are only live while the page is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
    /// <summary>
    /// Implements ILoadedArtikelContainer so that ArtikelEingabe resolves scanned article numbers
    /// through FindArtikelInLoadedLists instead of looking them up elsewhere.
    /// </summary>
    public class DistributeArtikelViewModel : AdditionalOptionsPage, ILoadedArtikelContainer<NachschubProduktionArtikel>
    {
        #region Fields

        private readonly IMengeFormatter _mengeFormatter;
        private readonly IGetNachschubProduktionPositionenServiceRequest _getNachschubPositionenServiceRequest;
        private string _mengeZielplatz;
        private string _mengePickwagen;
        private string _mengePickwagenTitle;

        #endregion

        #region Ctor

        /// <summary>
        /// Throws ArgumentNullException for a null domain, formatter or service request. The
        /// input's event handlers are not attached here but in OnAppearing.
        /// </summary>
        public DistributeArtikelViewModel(IPageViewModelParams parameters, INachschubProduktion nachschubProduktion, IMengeFormatter mengeFormatter,
            IGetNachschubProduktionPositionenServiceRequest nachschubProduktionPositionenServiceRequest)
            : base(parameters, null, WorkflowObjectId.Pickliste)
        {
            Domain = nachschubProduktion ?? throw new ArgumentNullException(nameof(nachschubProduktion));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            _getNachschubPositionenServiceRequest = nachschubProduktionPositionenServiceRequest ?? throw new ArgumentNullException(nameof(nachschubProduktionPositionenServiceRequest));

            DoPlayReadySoundOnAppearing = true;

            ArtikelEingabe = CreateSubViewModel<ArtikelEingabeViewModel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo>>();
            // The quantity field is hidden, and only one default quantity mode is offered.
            ArtikelEingabe.MengenEingabeViewModel.IsMengenEingabeVisible = false;
            // Registers this view model as the source that the input queries for matching
            // positions.
            ArtikelEingabe.LoadedArtikelContainer = this;
            ArtikelEingabe.DoCheckForMhdLizenz = false;
            ArtikelEingabe.ProofMhdChargeIsAvailable = true;
            ArtikelEingabe.MengenEingabeViewModel.SetAvailableMengenModes(new MengenEingabeMode[]
                {
                    new MengenEingabeMode()
                });

            MengeZielplatzTitle = LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_MengeZielplatz");
            KompletteBoxSubmitTitle = LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_KompletteBoxButton");

            DesiredFocusIdentifier = nameof(ArtikelEingabe.ArtikelNummer);

            NachschubPositionList = new ObservableRangeCollection<NachschubProduktionArtikelViewModel>();
            // The command's availability comes from CanExecuteKompletteBox, which requires a
            // selected box with exactly one target area.
            KompletteBoxCommand = CreateCommand(KompletteBox, CanExecuteKompletteBox);
        }

        #endregion

        #region Properties

        public INachschubProduktion Domain { get; }
        public ArtikelEingabeViewModel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo> ArtikelEingabe { get; }
        public string MengeZielplatzTitle { get; }
        public string KompletteBoxSubmitTitle { get; }

        public ObservableRangeCollection<NachschubProduktionArtikelViewModel> NachschubPositionList { get; }
        public RelayCommand KompletteBoxCommand { get; }

        public string MengePickwagen
        {
            get => _mengePickwagen;
            private set => Set(ref _mengePickwagen, value);
        }

        public string MengePickwagenTitle
        {
            get => _mengePickwagenTitle;
            set => Set(ref _mengePickwagenTitle, value);
        }

        public string MengeZielplatz
        {
            get => _mengeZielplatz;
            private set => Set(ref _mengeZielplatz, value);
        }

        /// <summary>
        /// The getter always returns null, so a tapped row does not stay selected. Setting a row
        /// loads it into the article input. The change notification then makes the binding read
        /// null again.
        /// </summary>
        public NachschubProduktionArtikelViewModel SelectedPosition
        {
            get => null;
            set
            {
                SelectArtikelViewModel(value);
                OnPropertyChanged();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Requires Domain.Positionen to be set, because CreatePositionViewModels iterates it. The
        /// input is cleared before the list is rebuilt.
        /// </summary>
        public void UpdateData()
        {
            ArtikelEingabe.Reset();
            SetFocusToDesiredIdentifier();

            CreatePositionViewModels();
        }

        protected override void Dispose(bool disposing)
        {
            if (ArtikelEingabe != null)
            {
                ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            }

            base.Dispose(disposing);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // With an area filter, the title includes the area's search keyword. The quantity
            // caption names the box's BoxPlatzId when a box is selected.
            Title = Domain.SelectedBereich == null ? LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_Title") : LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_WithLocationFilter_Title", Domain.SelectedBereich.SearchKeyword);
            MengePickwagenTitle = Domain.SelectedBox == null ? LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_MengePickwagen") : LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_MengeBox", Domain.SelectedBox.BoxPlatzId);

            ArtikelEingabe.OnFinished += ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput += ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.SetValidMhdChargeCombinations += SetMhdChargeCombinationsForArtikel;

            // Positions are requested only while the domain has none. The request uses the pick
            // list's type and key and the selected box key, or 0 without a box. The result arrives
            // in GetNachschubPositionenServiceRequestOnSucceeded.
            if (Domain.Positionen == null)
            {
                _getNachschubPositionenServiceRequest.OnSucceeded += GetNachschubPositionenServiceRequestOnSucceeded;
                _getNachschubPositionenServiceRequest.OnThrewException += ExceptionHandler.HandleException;
                _getNachschubPositionenServiceRequest.Typ = Domain.Pickliste.ResultTyp;
                _getNachschubPositionenServiceRequest.Key = Domain.Pickliste.Key;
                _getNachschubPositionenServiceRequest.BoxId = Domain.SelectedBox?.Key ?? 0;
                _getNachschubPositionenServiceRequest.Refresh();
            }
            else
            {
                // While a popup is shown, the list and the input are left unchanged instead of
                // being reset.
                if (!PopupNavigationService.IsDisplayingPopup())
                {
                    UpdateData();
                }
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            ArtikelEingabe.OnFinished -= ArtikelEingabe_OnFinished;
            ArtikelEingabe.OnStoppedDueToWrongOrMissingInput -= ArtikelEingabe_OnStoppedDueToWrongOrMissingInput;
            ArtikelEingabe.SetValidMhdChargeCombinations -= SetMhdChargeCombinationsForArtikel;

            // Detaching the handlers and cancelling the request together mean a response that is
            // still pending cannot update the page after it has disappeared.
            _getNachschubPositionenServiceRequest.OnSucceeded -= GetNachschubPositionenServiceRequestOnSucceeded;
            _getNachschubPositionenServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            _getNachschubPositionenServiceRequest.Cancel();
        }

        /// <summary>
        /// Only the Pickliste workflow object resolves to a key, namely the pick list's key. Every
        /// other id yields null.
        /// </summary>
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            if (workflowObjectId == WorkflowObjectId.Pickliste)
            {
                return new KeyObject(Domain.Pickliste.Key);
            }

            return null;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // The input is reset before each scan, so a partial earlier entry does not combine
            // with the new scan.
            ArtikelEingabe.Reset();
            ArtikelEingabe.HandleBluetoothInput(input);
        }

        private void GetNachschubPositionenServiceRequestOnSucceeded()
        {
            // Storing the result on the domain makes later appearances skip the reload and go
            // straight to UpdateData.
            Domain.Positionen = _getNachschubPositionenServiceRequest.ResultList.ToList();
            UpdateData();
        }

        /// <summary>
        /// Copies the tapped row into the input and sets the quantity to the row's AnzahlPickwagen.
        /// For charge or Mhd articles, it then builds the choice list and preselects the
        /// combination that matches the row.
        /// </summary>
        private void SelectArtikelViewModel(NachschubProduktionArtikelViewModel artikelViewModel)
        {
            var position = artikelViewModel.DefinedModel;
            var setValues = new WarenBuchungArtikel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo>(position);
            ArtikelEingabe.SetValuesFromBuchungArtikel(setValues, false, false);
            ArtikelEingabe.AdjustMengeAccordingToMode(position.AnzahlPickwagen, 0, true);

            SetMhdChargeCombinationsForArtikel(position);
            SelectMhdChargeCombinationForItem(position);
        }

        private void SetMhdChargeCombinationsForArtikel(Artikel artikel)
        {
            // Returns early for articles without charge or Mhd, and also when a non-empty
            // combination list already exists, so an existing list is not rebuilt.
            if (!artikel.IsChargeOrMhdArtikel() || (ArtikelEingabe.ValidMhdChargeCombinations?.Any() ?? false))
            {
                return;
            }

            // Only positions of the same article key that still have a pick cart quantity above
            // zero contribute choices.
            var chargeMhdOdersnList = Domain.Positionen.Where(p => p.AnzahlPickwagen > 0 && p.Key == artikel.Key);

            var validMhdChargeCombinations = new List<ArtikelAufWarenLagerPlatzItem>();
            foreach (var position in chargeMhdOdersnList)
            {
                // Positions are grouped by ChargeNummer, Mhd and SubsetNumber. Two positions with
                // the same values and quantities 3 and 2 yield one combination whose MengeAktuell
                // has both 3 and 2 added to it.
                var combination = validMhdChargeCombinations.FirstOrDefault(c => EqualsCombination(c, position));

                if(combination == null)
                {
                    combination = new ArtikelAufWarenLagerPlatzItem()
                    {
                        ChargeNummer = position.ChargeNummer,
                        Mhd = position.Mhd,
                        Dimensionen = position.SubsetDimension,
                        SubsetNumber = position.SubsetNumber,
                    };

                    combination.AssignValuesFrom(position);

                    validMhdChargeCombinations.Add(combination);
                }

                combination.MengeAktuell += position.AnzahlPickwagen;
            }

            ArtikelEingabe.ValidMhdChargeCombinations = validMhdChargeCombinations;
        }

        private void SelectMhdChargeCombinationForItem(NachschubProduktionArtikel artikel)
        {
            if (!artikel.IsChargeOrMhdArtikel())
            {
                return;
            }

            // Yields null when no combination list exists or none matches, which clears the
            // selection.
            var viewModel = ArtikelEingabe.ValidMhdChargeCombinationViewModels?.FirstOrDefault(c => EqualsCombination(c.DefinedModel, artikel));
            ArtikelEingabe.SelectedMhdChargeCombination = viewModel;
        }

        private bool EqualsCombination(ArtikelAufWarenLagerPlatzItem combination, NachschubProduktionArtikel artikel)
        {
            // A null combination never matches. Mhd is compared with Equals, the other fields with
            // ==.
            return combination != null &&
                combination.ChargeNummer == artikel.ChargeNummer &&
                combination.Mhd.Equals(artikel.Mhd) &&
                combination.SubsetNumber == artikel.SubsetNumber;
        }

        private void ArtikelEingabe_OnFinished(WarenBuchungArtikel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo> buchungArtikel)
        {
            // A charge or Mhd booking is re-bound to a concrete position from the domain list.
            if(buchungArtikel.Artikel.IsChargeOrMhdArtikel())
            {
                // for Charge/Mhd articles select the position from the list that matches the input
                var artikelInfo = buchungArtikel.ArtikelInfo;
                // Filters by article key and by every field the user entered. An empty charge, an
                // empty subset number or an Mhd of DateTime.MinValue matches any value. The
                // ordering prefers positions inside the selected area, then positions whose
                // AnzahlPickwagen covers the entered count. For example, with 5 entered, an
                // in-area position with 2 beats an out-of-area position with 10.
                buchungArtikel = new WarenBuchungArtikel<NachschubProduktionArtikel, NachschubProduktionArtikelInfo>(Domain.Positionen
                    .Where(p =>
                        (p.Key == artikelInfo.Key)
                    && (string.IsNullOrEmpty(artikelInfo.Charge) || p.ChargeNummer == artikelInfo.Charge)
                    && (artikelInfo.Mhd == DateTime.MinValue || p.Mhd.Equals(artikelInfo.Mhd))
                    && (String.IsNullOrEmpty(artikelInfo.SubsetNumber) || p.SubsetNumber == artikelInfo.SubsetNumber)
                    ).OrderByDescending(p => Domain.ContainsToSelectedBereich(p))
                    .ThenByDescending(p => p.AnzahlPickwagen >= artikelInfo.Stueckzahl).FirstOrDefault(), artikelInfo);
            }

            // Rejects a count above the position's remaining pick cart quantity. For example, 5
            // entered against 3 remaining shows an error and leaves Domain.BuchungArtikel
            // unchanged.
            if (buchungArtikel.ArtikelInfo.Stueckzahl > buchungArtikel.Artikel.AnzahlPickwagen)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("NachschubProduktion_DistributeArtikel_MengeGtDemand"));
                return;
            }

            Domain.BuchungArtikel = buchungArtikel;
        }

        private void ArtikelEingabe_OnStoppedDueToWrongOrMissingInput(Artikel artikel)
        {
            // Rebuilds the charge/Mhd choices so that the user can complete the missing input by
            // selecting a combination.
            SetMhdChargeCombinationsForArtikel(artikel);
        }
        #endregion

        #region Pick

        /// <summary>
        /// Rows are built only from positions in the selected area. Positions that share Key, Mhd,
        /// ChargeNummer and SubsetDimension are merged, with later positions adding their
        /// quantities into the first position's row.
        /// </summary>
        private void CreatePositionViewModels()
        {
            var viewModels = new List<NachschubProduktionArtikelViewModel>();
            decimal anzahlPickwagen = 0;
            decimal anzahlZielplatz = 0;

            foreach (var position in Domain.Positionen)
            {
                if (Domain.ContainsToSelectedBereich(position))
                {
                    // The first match is reused. For example, two in-area positions of the same
                    // lot with 4 and 2 for the pick cart become one row showing 6.
                    var posVm = viewModels.FirstOrDefault(vm =>
                            vm?.DefinedModel.Key == position.Key &&
                            vm.DefinedModel.Mhd == position.Mhd &&
                            vm.DefinedModel.ChargeNummer == position.ChargeNummer &&
                            vm.DefinedModel.SubsetDimension == position.SubsetDimension);
                    if (posVm == null)
                    {
                        posVm = CreateViewModel<NachschubProduktionArtikelViewModel>(position);
                        viewModels.Add(posVm);
                    }
                    else
                    {
                        posVm.AnzahlPickwagen += position.AnzahlPickwagen;
                        posVm.AnzahlZielplatz += position.AnzahlZielplatz;
                    }
                }
                // Calculate total
                anzahlPickwagen += position.AnzahlPickwagen;
                // The totals include positions outside the selected area. An out-of-area position
                // with 5 adds to MengePickwagen but gets no row.
                anzahlZielplatz += position.AnzahlZielplatz;
            }

            // Set mengen
            NachschubPositionList.ReplaceRange(viewModels);
            MengePickwagen = _mengeFormatter.FormatMenge(anzahlPickwagen);
            MengeZielplatz = _mengeFormatter.FormatMenge(anzahlZielplatz);
        }

        #endregion
        #region KompletteBox

        private bool CanExecuteKompletteBox()
        {
            // A null box yields null, which is not equal to 1, so the command is disabled.
            return Domain.SelectedBox?.Zielbereich.Count == 1;
        }

        private void KompletteBox()
        {
            Domain.KompletteBoxUmlagern();
        }

        #endregion

        #region ILoadedArtikelContainer

        /// <summary>
        /// Matches the number case-insensitively against the article memory entries of positions
        /// with AnzahlPickwagen above zero. The result holds one entry per article key and Faktor.
        /// A null number returns an empty list and leaves the charge/Mhd flags untouched.
        /// </summary>
        public List<NachschubProduktionArtikel> FindArtikelInLoadedLists(string artikelNummer)
        {
            var artikelList = new List<NachschubProduktionArtikel>();
            if (artikelNummer != null)
            {
                var positionsWithRest = Domain.Positionen.Where(p => p.AnzahlPickwagen > 0);

                var requeresCharge = false;
                var requiresMhd = false;

                foreach (var position in positionsWithRest)
                {
                    foreach (var speicher in position.ArtikelSpeicherList.Where(speicher => speicher.Nummer.ToLower() == artikelNummer.ToLower()))
                    {
                        // Faktor values are compared through MengenUtils.IsMengeEqualTo rather
                        // than with ==.
                        var artikel = artikelList.FirstOrDefault(a => a.Key == position.Key && MengenUtils.IsMengeEqualTo(a.Faktor, speicher.Faktor));
                        if (artikel == null)
                        {
                            var newArtikel = new NachschubProduktionArtikel();
                            newArtikel.AssignValuesFrom(position);
                            newArtikel.Faktor = speicher.Faktor;

                            artikelList.Add(newArtikel);
                        }
                        else
                        {
                            // nicht ueberschreiben wenn ungueltiges Charge/Menge-Paar
                            if (position.IsChargeOrMhdArtikel())
                            {
                                // The flags are only set when a second position matches the same
                                // key and Faktor. In that case the first entry is kept, and the
                                // charge or Mhd must be entered to decide between them.
                                requeresCharge = position.IsChargeArtikel;
                                requiresMhd = position.IsMhdArtikel;
                                continue;
                            }

                            // The quantity currently entered in the input is the yardstick for
                            // choosing between competing positions.
                            var mengeFaktor = ArtikelEingabe.MengenEingabeViewModel.Menge;
                            // unbedingt ueberschreiben wenn der bisherige Artikel nicht im eingestellten Bereich ist
                            if (!Domain.ContainsToSelectedBereich(artikel) && Domain.ContainsToSelectedBereich(position))
                            {
                                artikel.AssignValuesFrom(position);
                            }
                            // Ueberschreiben wenn der vorherige nicht zur Mengenanforderung passt
                            // aber der neue besser passt
                            else if (artikel.AnzahlPickwagen < mengeFaktor && position.AnzahlPickwagen >= mengeFaktor)
                            {
                                // For example, with 5 entered, a kept entry with 3 is replaced by
                                // a position with 6, but not by one with 4.
                                artikel.AssignValuesFrom(position);
                            }
                        }
                    }
                }

                // restore requirement for charge/mhd
                ArtikelEingabe.RequiresChargeInput = requeresCharge;
                // Both flags are written on every call with a non-null number, so they fall back
                // to false when no charge or Mhd duplicate was found.
                ArtikelEingabe.RequiresMhdInput = requiresMhd;
            }

            return artikelList;
        }


        #endregion
    }
}
