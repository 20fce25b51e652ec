using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Picking shared by batch and rolling picking: the current pick data and position, the input
    /// for the position, the shortfall choice, the bin swap and the pick-by-light reset. Sending the
    /// pick and reacting to its result is left to the derived domain.
    /// </summary>
    public abstract class Kommissionierung : DomainModel, IPickDomain, ISubsetPickInfo
    {
        private readonly ILocalizationProvider _localizationProvider;
        private readonly IActionSheetService _actionSheetService;
        private readonly IUserState _userState;
        private PickDaten _pickDaten;
        private PickArtikelInfo _pickArtikelInfo;
        private PicklistenPosition _currendPickPos;

        protected Kommissionierung(ILocalizationProvider localizationProvider, IActionSheetService actionSheetService,
            IPickArtikelServiceRequest pickArtikelServiceRequest, IDeleteWms2LightServiceRequest deleteWms2LightServiceRequest,
            IResetPicklisteStatusServiceRequest resetPicklisteStatusServiceRequest,
            IKommissionierungLagerplatzTauschenServiceRequest lagerplatzTauschenServiceRequest,
            IUserState userState, IAlertService alertService)
        {
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
            _actionSheetService = actionSheetService ?? throw new ArgumentNullException(nameof(actionSheetService));
            PickArtikelServiceRequest = pickArtikelServiceRequest ?? throw new ArgumentNullException(nameof(pickArtikelServiceRequest));
            DeleteWms2LightServiceRequest = deleteWms2LightServiceRequest ?? throw new ArgumentNullException(nameof(deleteWms2LightServiceRequest));
            ResetPicklisteStatusServiceRequest = resetPicklisteStatusServiceRequest ?? throw new ArgumentNullException(nameof(resetPicklisteStatusServiceRequest));
            LagerplatzTauschenServiceRequest = lagerplatzTauschenServiceRequest ?? throw new ArgumentNullException(nameof(lagerplatzTauschenServiceRequest));
            _userState = userState ?? throw new ArgumentNullException(nameof(userState));
        }

        /// <summary>
        /// Raised when the pick list has to be created first.
        /// </summary>
        public event Action OnCreatePickliste;

        /// <summary>
        /// Raised after every change of PickDaten, also when it is cleared.
        /// </summary>
        public event Action OnPickDataChanged;

        /// <summary>
        /// The worker chose to take the missing quantity from other bins.
        /// </summary>
        public Action AndererLagerplatzRequested { get; set; }

        /// <summary>
        /// The picked subset has to be cut before the pick is sent.
        /// </summary>
        public Action ArtikelZuschneidenRequested { get; set; }

        /// <summary>
        /// The cut input of the last position is no longer valid.
        /// </summary>
        public Action ResetAuftragZuschnitt { get; set; }

        public IPickArtikelServiceRequest PickArtikelServiceRequest { get; }

        public IDeleteWms2LightServiceRequest DeleteWms2LightServiceRequest { get; }

        public IResetPicklisteStatusServiceRequest ResetPicklisteStatusServiceRequest { get; }

        public IKommissionierungLagerplatzTauschenServiceRequest LagerplatzTauschenServiceRequest { get; }

        /// <summary>
        /// Setting the data makes its first position the current one.
        /// </summary>
        public PickDaten PickDaten
        {
            get => _pickDaten;
            set
            {
                Set(ref _pickDaten, value);
                CurrendPickPos = value?.PicklistenPos?.FirstOrDefault();
                OnPickDataChanged?.Invoke();
            }
        }

        public PickArtikelInfo PickArtikelInfo
        {
            get => _pickArtikelInfo;
            set => Set(ref _pickArtikelInfo, value);
        }

        public PicklistenPosition CurrendPickPos
        {
            get => _currendPickPos;
            set => Set(ref _currendPickPos, value);
        }

        public PicklistenSortOptions SortOptions { get; set; }

        /// <summary>
        /// Picking backwards or from a start bin means another worker picks the same list.
        /// </summary>
        public bool ParallelPickAktive => SortOptions != null && (SortOptions.IsBackwardsPickActive || SortOptions.StartWarenLagerPlatzKey > 0);

        public int ArtikelKey => CurrendPickPos?.Artikel?.Key ?? 0;

        public int WarenLagerPlatzKey => CurrendPickPos?.WarenLagerPlatzKey ?? 0;

        public int PicklistenPosKey => CurrendPickPos?.Key ?? 0;

        public string SelectedSubsetNumber => PickArtikelInfo?.SubsetNumber;

        public string SelectedSubsetDimension => PickArtikelInfo?.SubsetDimensionen;

        public decimal PickAnzahl => PickArtikelInfo?.Stueckzahl ?? decimal.Zero;

        public abstract void PickArtikelFinished();

        public abstract void ReloadPickliste();

        /// <summary>
        /// Sends the pick in PickArtikelInfo.
        /// </summary>
        protected abstract void PerformPick();

        protected abstract MobileRechtKey GetNichtReservierenBerechtigung();

        protected abstract MobileRechtKey GetAusbuchenBerechtigung();

        public virtual string GetNextLagerPlatzName()
        {
            return PickDaten?.NextLagerPlatzName;
        }

        public void CreatePickliste()
        {
            OnCreatePickliste?.Invoke();
        }

        /// <summary>
        /// Switches the pick-by-light display of the loaded list off; does nothing without a list.
        /// </summary>
        public void ResetPicklistenSettings()
        {
            if (PickDaten != null)
            {
                DeleteWms2LightServiceRequest.PicklisteId = PickDaten.PicklisteKey;
                DeleteWms2LightServiceRequest.Refresh();
            }
        }

        /// <summary>
        /// Books the pick again with the missing quantity reserved on the chosen bins.
        /// </summary>
        public void PerformNeuReservierenListe(IEnumerable<Model.WarenLagerPlatz.WarenLagerPlatz> platzes)
        {
            PickArtikelInfo.WarenLagerPlatzList = platzes.ToList();
            PickArtikelInfo.FehlmengenHandling = PickArtikelFehlmengenHandling.NeuReservierenListe;
            PerformPick();
        }

        public void PerformLagerplatzTauschen(int newLagerPlatzKey)
        {
            LagerplatzTauschenServiceRequest.PicklistePosId = CurrendPickPos.Key;
            LagerplatzTauschenServiceRequest.LagerPlatzId = newLagerPlatzKey;
            LagerplatzTauschenServiceRequest.PicklistenSortOptions = SortOptions;
            LagerplatzTauschenServiceRequest.Refresh();
        }

        /// <summary>
        /// Asks what happens with the missing quantity of the current position: reserve it again,
        /// do not reserve it, or take it from other bins. A single choice is taken without asking;
        /// cancelling leaves the position as it is.
        /// </summary>
        public void Fehlmenge(string selectedSubsetNumber)
        {
            if (selectedSubsetNumber != null)
            {
                PickArtikelInfo.SubsetNumber = selectedSubsetNumber;
            }

            var buttons = new List<ActionSheetButton>();
            if (ReserveAvalible())
            {
                buttons.Add(new ActionSheetButton(_localizationProvider.Localize("Kommissionierung_Fehlmenge_NeuReservieren"),
                    () => FehlmengenHandlingSelected(PickArtikelFehlmengenHandling.NeuReservieren)));
            }
            if (DontReserveAvalible())
            {
                buttons.Add(new ActionSheetButton(_localizationProvider.Localize("Kommissionierung_Fehlmenge_NichtReservieren"),
                    () => FehlmengenHandlingSelected(PickArtikelFehlmengenHandling.NichtReservieren)));
            }
            buttons.Add(new ActionSheetButton(_localizationProvider.Localize("Kommissionierung_Fehlmenge_AndererLagerplatz"),
                () => FehlmengenHandlingSelected(PickArtikelFehlmengenHandling.NeuReservierenListe)));

            if (buttons.Count == 1)
            {
                buttons.First().Action.Invoke();
                return;
            }

            _actionSheetService.DisplayActionSheet(_localizationProvider.Localize("Kommissionierung_Fehlmenge_Title"),
                new ActionSheetButton(_localizationProvider.Localize("Kommissionierung_Fehlmenge_Cancel")), null, buttons.ToArray());
        }

        /// <summary>
        /// Asks again for the shortfall of a pick the server refused, with the input of that pick.
        /// </summary>
        public void Fehlmenge(string selectedSubsetNumber, IPickArtikelServiceRequest pickArtikelServiceRequest)
        {
            PickArtikelInfo = pickArtikelServiceRequest.ArtikelInfo;
            Fehlmenge(selectedSubsetNumber);
        }

        public bool ClearStockAvalible()
        {
            return _userState.HasRight(GetAusbuchenBerechtigung());
        }

        /// <summary>
        /// A pick with cut subsets cannot be reserved again.
        /// </summary>
        public bool ReserveAvalible()
        {
            return !(PickArtikelInfo?.SubsetValues?.Count > 0);
        }

        public bool DontReserveAvalible()
        {
            return _userState.HasRight(GetNichtReservierenBerechtigung());
        }

        protected void SetPickDaten(PickDaten pickDaten)
        {
            PickDaten = pickDaten;
        }

        private void FehlmengenHandlingSelected(PickArtikelFehlmengenHandling fehlmengenHandling)
        {
            PickArtikelInfo.FehlmengenHandling = fehlmengenHandling;
            PickArtikelFinished();
        }
    }
}
