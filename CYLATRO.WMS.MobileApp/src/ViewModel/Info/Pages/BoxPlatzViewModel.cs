/*
 * Shows the details of the box taken from _infoDomain.BoxPlatz, together with the articles in it.
 * On each appearance, handlers are attached first, then the article list and the box details are
 * requested using the box key. SetInfo turns the FindBoxById result into the display strings.
 * Picking an article hands it to _infoDomain. Swapping boxes depends on IsBoxenTauschenVisible,
 * which is computed at appearance, and it uses the last box result. The base class receives
 * Boxenetiketten as the template type, and GetCurrentObjekt supplies this box as the object.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Model;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class BoxPlatzViewModel : AdditionalOptionsPage
    {
        /// <summary>
        /// Captured once in the constructor, so a later reassignment of _infoDomain.BoxPlatz does
        /// not change which box this page shows.
        /// </summary>
        private readonly BoxPlatz _currentBox;
        private readonly IBoxPlatzInfoFormatter _boxPlatzInfoFormatter;
        private readonly IBoxPlatzStatusFormatter _boxPlatzStatusFormatter;
        private readonly IInfoDomain _infoDomain;
        private readonly IMengeFormatter _mengeFormatter;

        /// <summary>
        /// Built as a list view model over IGetAllArtikelInBoxServiceRequest. FindArtikelInBox
        /// relies on that request type to set the box key.
        /// </summary>
        public ServiceRequestItemViewModelListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel>
            ArtikelListViewModel
        { get; set; }

        public BoxPlatzViewModel(
            IPageViewModelParams parameters,
            IFindBoxById findBoxById,
            IInfoDomain infoDomain,
            IBoxPlatzStatusFormatter boxPlatzStatusFormatter,
            IBoxPlatzInfoFormatter boxPlatzInfoFormatter,
            IMengeFormatter mengeFormatter)
            : base(parameters, new[] { VorlagensetTyp.Boxenetiketten })
        {
            // Every dependency is required, and a null one throws ArgumentNullException straight
            // away.
            FindBoxById = findBoxById ?? throw new ArgumentNullException(nameof(findBoxById));
            _infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            _boxPlatzStatusFormatter = boxPlatzStatusFormatter ?? throw new ArgumentNullException(nameof(boxPlatzStatusFormatter));
            _boxPlatzInfoFormatter = boxPlatzInfoFormatter ?? throw new ArgumentNullException(nameof(boxPlatzInfoFormatter));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            _currentBox = _infoDomain.BoxPlatz;

            Title = LocalizationProvider.Localize("Info_BoxPlatz_Title");
            BoxTitel = LocalizationProvider.Localize("Info_BoxPlatz_Box_Title");
            LagerplatzTitel = LocalizationProvider.Localize("Info_BoxPlatz_Lagerplatz_Title");
            StatusTitel = LocalizationProvider.Localize("Info_BoxPlatz_Status_Title");
            BestellungTitel = LocalizationProvider.Localize("Info_BoxPlatz_Bestellung_Title");
            MengeAufWegTitel = LocalizationProvider.Localize("Info_BoxPlatz_MengeAufWeg_Title");
            MengeInBoxTitel = LocalizationProvider.Localize("Info_BoxPlatz_MengeInBox_Title");
            LastChangeTitel = LocalizationProvider.Localize("Info_BoxPlatz_LastChange_Title");
            AuftragsInfoTitel = LocalizationProvider.Localize("Info_BoxPlatz_AuftragsInfo_Title");
            SwapBoxenButtonTitel = LocalizationProvider.Localize("Info_BoxPlatz_SwapBoxenButton_Title");

            ArtikelListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel, IGetAllArtikelInBoxServiceRequest>>();
            SwapBoxenCommand = CreateCommand(OpenSwapBox, CanSwapBoxen, "SwapBoxenCommand");
        }

        public string BoxTitel { get; }
        public string LagerplatzTitel { get; }
        public string StatusTitel { get; }
        public string BestellungTitel { get; }
        public string MengeInBoxTitel { get; }
        public string MengeAufWegTitel { get; }
        public string LastChangeTitel { get; }
        public string AuftragsInfoTitel { get; }
        public string SwapBoxenButtonTitel { get; }
        public RelayCommand SwapBoxenCommand { get; }

        public IFindBoxById FindBoxById { get; }
        /// <summary>
        /// Set from outside. When true, the swap button stays hidden on the next appearance.
        /// </summary>
        public bool IsSwapedBoxInProgress { get; set; }

        private string _box;
        public string Box
        {
            get => _box;
            private set => Set(ref _box, value);
        }

        private string _lagerplatz;
        public string Lagerplatz
        {
            get => _lagerplatz;
            private set => Set(ref _lagerplatz, value);
        }

        private string _status;
        public string Status
        {
            get => _status;
            private set => Set(ref _status, value);
        }

        private string _bestellung;
        public string Bestellung
        {
            get => _bestellung;
            private set => Set(ref _bestellung, value);
        }

        private string _mengeInBox;
        public string MengeInBox
        {
            get => _mengeInBox;
            private set => Set(ref _mengeInBox, value);
        }

        private string _mengeAufWeg;
        public string MengeAufWeg
        {
            get => _mengeAufWeg;
            private set => Set(ref _mengeAufWeg, value);
        }

        private string _lastChange;
        public string LastChange
        {
            get => _lastChange;
            private set => Set(ref _lastChange, value);
        }

        private string _auftragsInfo;
        public string AuftragsInfo
        {
            get => _auftragsInfo;
            private set => Set(ref _auftragsInfo, value);
        }

        private bool _isBoxenTauschenVisible;
        public bool IsBoxenTauschenVisible
        {
            get => _isBoxenTauschenVisible;
            set => Set(ref _isBoxenTauschenVisible, value);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Subscriptions are made before the Refresh calls below, so results and errors from
            // these requests reach the handlers.
            FindBoxById.OnSucceeded += SetInfo;
            FindBoxById.OnThrewException += ExceptionHandler.HandleException;
            ArtikelListViewModel.OnSelectedItemChanged += ArtikelListViewModelOnOnSelectedItemChanged;
            // Errors from the article list go to HandleOptionalListException instead of the
            // general ExceptionHandler used for the box lookup.
            ArtikelListViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;
            // Visible only when no swap is in progress and the user holds InfoBoxTauschen. "==
            // true" turns a missing UserStateViewModel or UserState (null) into false.
            IsBoxenTauschenVisible = !IsSwapedBoxInProgress && UserStateViewModel?.UserState?.HasRight(MobileRechtKey.InfoBoxTauschen) == true;

            FindArtikelInBox();
            FindBoxInfo();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            // Mirrors OnAppearing: pending requests are cancelled and every handler attached there
            // is removed.
            FindBoxById.Cancel();
            FindBoxById.OnSucceeded -= SetInfo;
            FindBoxById.OnThrewException -= ExceptionHandler.HandleException;
            ArtikelListViewModel.Cancel();
            ArtikelListViewModel.OnSelectedItemChanged -= ArtikelListViewModelOnOnSelectedItemChanged;
            ArtikelListViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
        }

        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return _currentBox;
        }

        private void SetInfo()
        {
            // Runs after FindBoxById succeeds, so Result holds the box that FindBoxInfo requested.
            var result = FindBoxById.Result;

            Box = result.BoxPlatzId;
            Lagerplatz = result.WarenlagerPlatz;
            MengeInBox = _mengeFormatter.FormatMenge(result.IstMengeInBox);
            // The quantity still on its way is the target minus the actual quantity. For example,
            // SollMengeInBox 10 and IstMengeInBox 4 gives 6, and an actual quantity above the
            // target gives a negative number.
            MengeAufWeg = _mengeFormatter.FormatMenge(result.SollMengeInBox - result.IstMengeInBox);
            Status = _boxPlatzStatusFormatter.FormatEnum(result.Status);
            Bestellung = result.Bestellung;
            LastChange = DateTimeFormatter.ToShortDateTime(result.Zeitstempel);
            AuftragsInfo = _boxPlatzInfoFormatter.FormatEnum(result.Info);
        }

        private void FindArtikelInBox()
        {
            // If the list's request is not an IGetAllArtikelInBoxServiceRequest, no key is set and
            // the list is not loaded.
            if (ArtikelListViewModel.ServiceRequest is IGetAllArtikelInBoxServiceRequest request)
            {
                request.PlatzId = _currentBox.Key;
                ArtikelListViewModel.Refresh();
            }
        }

        private void FindBoxInfo()
        {
            FindBoxById.BoxId = _currentBox.Key;
            FindBoxById.Refresh();
        }

        private void ArtikelListViewModelOnOnSelectedItemChanged(ArtikelInBoxPreviewModel obj)
        {
            // A null item is ignored.
            if (obj is null)
            {
                return;
            }
            // The chosen article's model is handed to _infoDomain, and the selection is then
            // cleared.
            _infoDomain.Artikel = obj.DefinedModel;
            ArtikelListViewModel.SelectedItem = null;
        }

        private bool CanSwapBoxen()
        {
            // Enabled exactly when the button is visible.
            return IsBoxenTauschenVisible;
        }

        private void OpenSwapBox()
        {
            var result = FindBoxById.Result;
            // If the box lookup has not produced a result yet, the command does nothing.
            if (!(result is null))
            {
                _infoDomain.OpenSwapBox(result);
            }
        }
    }
}
