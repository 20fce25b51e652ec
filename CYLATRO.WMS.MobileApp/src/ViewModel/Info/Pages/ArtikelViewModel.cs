/*
 * Shows one article's information page as a set of slides: details always, plus storage places,
 * box places and default-place settings when the store is a WMS store. The constructor builds
 * these child view models, gives them the article id and starts camera setup without waiting for
 * it. On each appearance the page subscribes its event handlers, resets the lists and loads only
 * the selected slide if it is blank. The other slides load when the user switches to them. On
 * disappearance it cancels running requests and removes the same handlers, so the two lifecycle
 * methods must stay paired. The image and booking commands use the article read once in the
 * constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Drucken;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public partial class ArtikelViewModel : AdditionalOptionsPage
    {
        private readonly IApplicationController _applicationController;
        
        private readonly ICameraPresenter _cameraPresenter;

        /// <summary>
        /// Read once from InfoDomain.Artikel in the constructor and never reassigned, so the page
        /// stays bound to that article even if the domain's article changes later.
        /// </summary>
        private readonly Model.Artikel.Artikel _currentArtikel;
        
        public ArtikelViewModel(
            IPageViewModelParams parameters,
            IInfoDomain infoDomain,
            IApplicationController applicationController,
            IGetVorgabeplatzByArtikelServiceRequest getVorgabeplatzByArtikelServiceRequest,
            IGetWarenLagerBereichServiceRequest getWarenLagerBereichServiceRequest,
            ICameraPresenter cameraPresenter)
            : base(parameters, new[] { VorlagensetTyp.ArtikelEtikett }, new[] { WorkflowObjectId.Artikel })
        {
            InfoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            GetVorgabeplatzByArtikelServiceRequest = getVorgabeplatzByArtikelServiceRequest ?? throw new ArgumentNullException(nameof(getVorgabeplatzByArtikelServiceRequest));
            GetWarenLagerBereichServiceRequest = getWarenLagerBereichServiceRequest ?? throw new ArgumentNullException(nameof(getWarenLagerBereichServiceRequest));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            _cameraPresenter = cameraPresenter ?? throw new ArgumentNullException(nameof(cameraPresenter));
            _currentArtikel = InfoDomain.Artikel;

            ArtikelDetails = CreateSubViewModel<ArtikelDetailPageViewModel>(infoDomain);
            // The filter reads ArtikelName each time it runs and drops every detail entry whose
            // value equals the article name. For example, a name of "Schraube M6" hides any row
            // whose value is exactly "Schraube M6".
            ArtikelDetails.ArtikelDetails.ItemFilter = info => info.Value != ArtikelName;

            LagerPlatzViewModels = CreateSubViewModel<GroupedWarenLagerPlatzArtikelWithMhdChargeListViewModel>();
            BoxPlatzViewModels = CreateSubViewModel<ServiceListRequestListViewModel<BoxPlatzArtikel, BoxPlatzArtikelViewModel, IFindBoxByArtikel>>();

            ArtikelVorgabe = CreateSubViewModel<ArtikelVorgabeViewModel>();
            // The default-place view model shares the domain's change and delete requests, and
            // UpdateServiceRequestsWithArtikel later sets their ArtikelId.
            ArtikelVorgabe.ChangeVorgabeplatzServiceRequest = infoDomain.ChangeVorgabeplatzServiceRequest;
            ArtikelVorgabe.DeleteVorgabeplatzServiceRequest = infoDomain.DeleteVorgabeplatzServiceRequest;
            
            string artikelInformationen = LocalizationProvider.Localize("Info_Artikel_Info_Title");
            string artikelLagerort = LocalizationProvider.Localize("Info_Artikel_Lagerplatz_Title");
            string artikelBox = LocalizationProvider.Localize("Info_Artikel_Boxplatz_Title");
            string artikelMinMax = LocalizationProvider.Localize("Info_Artikel_Vorgabeplatz_Title");

            // Titles and views are added in matching order, so title index i labels view index i;
            // the selected index used for scanner input and lazy refreshing depends on this
            // pairing.
            ArtikelInfoViews = CreateSubViewModel<AdditionalInfoViewModel>();
            ArtikelInfoViews.AdditionalInfoTitle.Add(new SlideViewTitleItem(artikelInformationen));
            ArtikelInfoViews.AdditionalInfoViews.Add(ArtikelDetails);
            // In a store that is not a WMS store, only the details slide is added, and the other
            // three child view models exist but are never shown.
            if (IsWmsLager)
            {
                ArtikelInfoViews.AdditionalInfoTitle.Add(new SlideViewTitleItem(artikelLagerort));
                ArtikelInfoViews.AdditionalInfoTitle.Add(new SlideViewTitleItem(artikelBox));
                ArtikelInfoViews.AdditionalInfoTitle.Add(new SlideViewTitleItem(artikelMinMax));

                ArtikelInfoViews.AdditionalInfoViews.Add(LagerPlatzViewModels);
                ArtikelInfoViews.AdditionalInfoViews.Add(BoxPlatzViewModels);
                ArtikelInfoViews.AdditionalInfoViews.Add(ArtikelVorgabe);
            }

            ArtikelImageViews = CreateSubViewModel<ArtikelImageListViewModel>();

            Title = LocalizationProvider.Localize("Info_Artikel_Title");
            AddImageTitle = LocalizationProvider.Localize("Info_Artikel_AddImage_Title");
            AddPhotoTitle = LocalizationProvider.Localize("Info_Artikel_AddPhoto_Title");

            PlusbuchungButtonTitel = LocalizationProvider.Localize("Info_Artikel_PlusbuchungButton_Title");
            MinusbuchungButtonTitel = LocalizationProvider.Localize("Info_Artikel_MinusbuchungButton_Title");
            UmlagerungButtonTitel = LocalizationProvider.Localize("Info_Artikel_UmlagerungButton_Title");
            
            // FireAndForget lets the command return at once; any exception from the picker or
            // camera goes to ExceptionHandler.
            AddImageCommand = CreateCommand(() => PickPictureAsync().FireAndForget(ExceptionHandler));
            AddPhotoCommand = CreateCommand(() => TakePictureAsync().FireAndForget(ExceptionHandler));
                        
            // The can-execute checks read the user's booking rights each time they are evaluated.
            PlusbuchungCommand = CreateCommand(Plusbuchung, () => IsPlusbuchungAvalible);
            MinusbuchungCommand = CreateCommand(Minusbuchung, () => IsMinusbuchungAvailable);
            UmlagerungCommand = CreateCommand(Umlagerung, () => IsUmlagerungAvailable);
                        
            // Must run after all child view models are created, because it writes the article id
            // into their service requests.
            UpdateServiceRequestsWithArtikel();
            // Not awaited, so AddImageSupported and AddPhotoSupported stay false until the camera
            // presenter finishes initializing.
            InitializeCameraAsync().FireAndForget(ExceptionHandler);
        }

        public ArtikelVorgabeViewModel ArtikelVorgabe { get; set; }
        
        public AdditionalInfoViewModel ArtikelInfoViews { get; }
        
        public ArtikelImageListViewModel ArtikelImageViews { get; set; }

        public GroupedWarenLagerPlatzArtikelWithMhdChargeListViewModel LagerPlatzViewModels { get; set; }
        public ServiceListRequestListViewModel<BoxPlatzArtikel, BoxPlatzArtikelViewModel, IFindBoxByArtikel> BoxPlatzViewModels { get; set; }

        public IGetVorgabeplatzByArtikelServiceRequest GetVorgabeplatzByArtikelServiceRequest { get; }

        public IGetWarenLagerBereichServiceRequest GetWarenLagerBereichServiceRequest { get; }
        public RelayCommand AddImageCommand { get; }
        
        public RelayCommand AddPhotoCommand { get; }

        public string AddImageTitle { get; }
        
        public string AddPhotoTitle { get; }

        public string PlusbuchungButtonTitel { get; }

        public string MinusbuchungButtonTitel { get; }

        public string UmlagerungButtonTitel { get; }

        public RelayCommand PlusbuchungCommand { get; }

        public RelayCommand MinusbuchungCommand { get; }

        public RelayCommand UmlagerungCommand { get; }

        public bool AddImageSupported { get; set; }

        public bool AddPhotoSupported { get; set; }

        public string ArtikelName => _currentArtikel.Name;

        /// <summary>
        /// True only in a WMS store whose server supports the lookup of article info by storage
        /// place name, and only if the user holds at least one of the three booking rights.
        /// </summary>
        public bool IsBuchungAvalible => IsWmsLager && UserStateViewModel.UserState.CanServerSupportFeature(FeatureFlags.ArtikelInfoByLagerplatzName) &&
                                         (IsPlusbuchungAvalible || IsMinusbuchungAvailable || IsUmlagerungAvailable);

        public bool IsPlusbuchungAvalible => UserStateViewModel.UserState.IsPlusbuchungAvailable;
        
        public bool IsMinusbuchungAvailable => UserStateViewModel.UserState.IsMinusbuchungAvailable;
        
        public bool IsUmlagerungAvailable => UserStateViewModel.UserState.IsUmlagerungAvailable;
        
        private IInfoDomain InfoDomain { get; }

        /// <summary>
        /// Slide selection and the selection-changed handler are set up only on a push, so coming
        /// back from a child page keeps the slide the user had open. The other handlers are added
        /// on every appearance and removed on every disappearance.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            
            if (isPushed)
            {
                ArtikelInfoViews.SelectedAdditionalInfoViewsIndex = 0;
                ArtikelInfoViews.SelectedAdditionalInfoViewChanged += RefreshSelectedArtikelInfoIfBlank;
            }
            
            LagerPlatzViewModels.ServiceListRequest.OnThrewException += HandleOptionalListException;
            LagerPlatzViewModels.OnSelectedItemChanged += LagerPlatzViewModelsOnOnSelectedItemChanged;
            
            BoxPlatzViewModels.ServiceListRequest.OnThrewException += HandleOptionalListException;
            BoxPlatzViewModels.OnSelectedItemChanged += BoxPlatzViewModelsOnOnSelectedItemChanged;
            
            ArtikelImageViews.ServiceListRequest.OnThrewException += HandleOptionalListException;

            GetWarenLagerBereichServiceRequest.OnSucceeded += GetWarenLagerBereichServiceRequestOnSucceeded;
            GetVorgabeplatzByArtikelServiceRequest.OnSucceeded += GetVorgabeplatzByArtikelServiceRequestOnSucceeded;
            InfoDomain.AddArtikelImageServiceRequest.OnSucceeded += AddArtikelImageServiceRequest_OnSucceeded;
            
            // With no article, the handlers stay subscribed but nothing is loaded.
            if (_currentArtikel == null)
            {
                return;
            }

            // While an add-image request is still running, the list is not reloaded; that
            // request's success handler appends the new image instead.
            if (!InfoDomain.AddArtikelImageServiceRequest.IsRefreshing)
            {
                ArtikelImageViews.Refresh();
            }
            
            // Every source is reset, and then only the selected slide is loaded, and only if it is
            // blank; the rest load when RefreshSelectedArtikelInfoIfBlank runs on a slide change.
            ArtikelDetails.Reset();
            LagerPlatzViewModels.Reset();
            BoxPlatzViewModels.Reset();
            GetWarenLagerBereichServiceRequest.Reset();
            GetVorgabeplatzByArtikelServiceRequest.Reset();
            RefreshSelectedArtikelInfoIfBlank();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            
            // Requests are cancelled before the handlers are removed, so results that are still in
            // flight don't reach a page that is no longer visible.
            LagerPlatzViewModels.Cancel();
            BoxPlatzViewModels.Cancel();
            ArtikelImageViews.Cancel();
            GetWarenLagerBereichServiceRequest.Cancel();
            GetVorgabeplatzByArtikelServiceRequest.Cancel();

            if (isPopped)
            {
                // Removed only when the page is popped, mirroring the push-only subscription in
                // OnAppearing.
                ArtikelInfoViews.SelectedAdditionalInfoViewChanged -= RefreshSelectedArtikelInfoIfBlank;
            }            

            LagerPlatzViewModels.ServiceListRequest.OnThrewException -= HandleOptionalListException;
            LagerPlatzViewModels.OnSelectedItemChanged -= LagerPlatzViewModelsOnOnSelectedItemChanged;
            
            BoxPlatzViewModels.ServiceListRequest.OnThrewException -= HandleOptionalListException;
            BoxPlatzViewModels.OnSelectedItemChanged -= BoxPlatzViewModelsOnOnSelectedItemChanged;
            
            ArtikelImageViews.ServiceListRequest.OnThrewException -= HandleOptionalListException;

            GetWarenLagerBereichServiceRequest.OnSucceeded -= GetWarenLagerBereichServiceRequestOnSucceeded;
            GetVorgabeplatzByArtikelServiceRequest.OnSucceeded -= GetVorgabeplatzByArtikelServiceRequestOnSucceeded;
            InfoDomain.AddArtikelImageServiceRequest.OnSucceeded -= AddArtikelImageServiceRequest_OnSucceeded;

        }

        /// <summary>
        /// Scanner input goes to the selected slide. An index outside the views, such as -1, is
        /// ignored, and only views of the WMS Base.BaseViewModel type receive the input.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            int activeSubSection = ArtikelInfoViews.SelectedAdditionalInfoViewsIndex;
            if (activeSubSection < 0 || activeSubSection >= ArtikelInfoViews.AdditionalInfoViews.Count)
            {
                return;
            }
            
            if (ArtikelInfoViews.AdditionalInfoViews[activeSubSection] is Base.BaseViewModel page)
            {
                page.HandleBluetoothInput(input);
            }
        }
        
        protected override KeyObject GetCurrentObjekt(WorkflowObjectId workflowObjectId)
        {
            return _currentArtikel;
        }

        protected override KeyObject GetCurrentObjekt(VorlagensetTyp mobileVorlagensetTyp)
        {
            return _currentArtikel;
        }

        private void UpdateServiceRequestsWithArtikel()
        {
            // A missing article becomes id 0 for every request.
            var artikelId = _currentArtikel?.Key ?? 0;
            
            InfoDomain.ChangeVorgabeplatzServiceRequest.ArtikelId = artikelId;
            InfoDomain.DeleteVorgabeplatzServiceRequest.ArtikelId = artikelId;
            GetVorgabeplatzByArtikelServiceRequest.ArtikelId = artikelId;
            
            ArtikelDetails.ArtikelDetails.ServiceListRequest.ArtikelId = artikelId;
            LagerPlatzViewModels.ServiceListRequest.ArtikelId = artikelId;
            BoxPlatzViewModels.ServiceListRequest.ArtikelId = artikelId;
            // The image list gets the whole article object, while the other requests receive only
            // its id.
            ArtikelImageViews.ServiceListRequest.Artikel = _currentArtikel;
        }

        /// <summary>
        /// The result is kept in VorgabeFromGetRequest as well, so the areas handler can apply it
        /// again if the areas arrive after it.
        /// </summary>
        private void GetVorgabeplatzByArtikelServiceRequestOnSucceeded()
        {
            Vorgabe vorgabe = GetVorgabeplatzByArtikelServiceRequest.Result;
            ArtikelVorgabe.VorgabeFromGetRequest = vorgabe;
            ArtikelVorgabe.SetVorgabeplatz(vorgabe);
        }

        /// <summary>
        /// Builds one view model per storage area returned, in the order of the result list.
        /// </summary>
        private void GetWarenLagerBereichServiceRequestOnSucceeded()
        {
            var warenLagerBereiche = new ObservableCollection<WarenLagerBereichViewModel>();
            foreach (var warenLagerBereich in GetWarenLagerBereichServiceRequest.ResultList)
            {
                var warenLagerBereichViewModel = CreateViewModel<WarenLagerBereichViewModel>();
                warenLagerBereichViewModel.WarenLagerBereich = warenLagerBereich;
                warenLagerBereiche.Add(warenLagerBereichViewModel);
            }
            
            // The list is cleared first, so each successful request replaces the areas already present.
            ArtikelVorgabe.LagerPlatzBereiche.Clear();
            ArtikelVorgabe.LagerPlatzBereiche.AddRange(warenLagerBereiche, NotifyCollectionChangedAction.Add);
            // A default that arrived before the areas finds its area only now.
            ArtikelVorgabe.SetVorgabeplatz(ArtikelVorgabe.VorgabeFromGetRequest);
        }       
        
        /// <summary>
        /// The returned image is appended to the list rather than reloading it, and then the
        /// success message is broadcast.
        /// </summary>
        private void AddArtikelImageServiceRequest_OnSucceeded()
        {
            Image image = InfoDomain.AddArtikelImageServiceRequest.Result;
            ArtikelImageViews.AddImage(image);
            
            string successMessage = LocalizationProvider.Localize("Info_Artikel_Add_Image_Success_Message");
            TextBroadcastService.Broadcast(TextBroadcastType.Server, successMessage);
        }

        /// <summary>
        /// The chosen box place is stored in the domain and the selection is cleared, so the same
        /// row can be chosen again; the null check ignores the cleared selection if the event
        /// reports it.
        /// </summary>
        private void BoxPlatzViewModelsOnOnSelectedItemChanged(BoxPlatzArtikelViewModel obj)
        {
            if (obj != null)
            {
                InfoDomain.BoxPlatz = obj.BoxPlatzArtikel;
                BoxPlatzViewModels.SelectedItem = null;
            }
        }

        /// <summary>
        /// Only storage-place article entries act on selection, and any other item type in the
        /// grouped list is ignored.
        /// </summary>
        private void LagerPlatzViewModelsOnOnSelectedItemChanged(BaseViewModel obj)
        {
            if (obj is WarenLagerPlatzArtikelViewModel viewModel)
            {
                InfoDomain.Lagerplatz = viewModel.DefinedModel;
                LagerPlatzViewModels.SelectedItem = null;
            }
        }

        /// <summary>
        /// The default-place slide needs two requests, the storage areas and the default place,
        /// while list slides and the details slide each refresh their own single list.
        /// </summary>
        private void RefreshSelectedArtikelInfoIfBlank()
        {
            if (ArtikelInfoViews.SelectedAdditionalInfoView is ServiceRequestListViewModel serviceRequestListViewModel)
            {
                serviceRequestListViewModel.RefreshIfBlank();
            }
            else if (ArtikelInfoViews.SelectedAdditionalInfoView == ArtikelVorgabe)
            {
                GetWarenLagerBereichServiceRequest.RefreshIfBlank();
                GetVorgabeplatzByArtikelServiceRequest.RefreshIfBlank();
            }
            else if(ArtikelInfoViews.SelectedAdditionalInfoView is ArtikelDetailPageViewModel viewModel)
            {
                viewModel.ArtikelDetails.RefreshIfBlank();
            }
        }

        /// <summary>
        /// Runs in the background from the constructor, and any failure goes to ExceptionHandler
        /// through FireAndForget.
        /// </summary>
        private async Task InitializeCameraAsync()
        {
            await _cameraPresenter.InitializeAsync();
            
            AddImageSupported = _cameraPresenter.IsPickPhotoSupported();
            AddPhotoSupported = _cameraPresenter.IsTakePhotoSupported();
            // The image list offers adding as soon as either picking or taking a photo is
            // possible.
            ArtikelImageViews.IsAddPhotoSupported = AddImageSupported || AddPhotoSupported;
        }

        /// <summary>
        /// The photo is taken into the "Artikelbilder" folder under the article number, and is also
        /// saved to the gallery when that setting is on.
        /// </summary>
        private async Task TakePictureAsync()
        {
            var image = await _cameraPresenter.TakePictureAsync("Artikelbilder", _currentArtikel.Nummer, SettingsData.SaveToGaleryEnabled);
            
            // Only a file image leads to the alert; any other result, including none, does
            // nothing.
            if (image is FileImage fileImage)
            {
                // Accepting replaces the article's image with the new photo, and cancelling adds
                // it as an extra image instead.
                AlertService.DisplayAlert(
                    LocalizationProvider.Localize("Info_Artikel_Info_ChangePhotoAlert_Title"),
                    LocalizationProvider.Localize("Info_Artikel_Info_ChangePhotoAlert_Message"),
                    LocalizationProvider.Localize("Info_Artikel_Info_ChangePhotoAlert_Accept"),
                    () => InfoDomain.ChangeArtikelImage(fileImage),
                    LocalizationProvider.Localize("Info_Artikel_Info_ChangePhotoAlert_Cancel"),
                    () => InfoDomain.AddArtikelImage(fileImage));
            }
        }

        private async Task PickPictureAsync()
        {
            // A picked photo always replaces the article image, with no alert like the one for a
            // newly taken photo.
            var image = await _cameraPresenter.PickPhotoAsync();

            if (image != null)
            {
                InfoDomain.ChangeArtikelImage(image);
            }
        }

        private void Plusbuchung()
        {
            // Each booking command opens its workflow already set to the current article.
            _applicationController.NavigateToPlusbuchung(_currentArtikel);
        }

        private void Minusbuchung()
        {
            _applicationController.NavigateToMinusbuchung(_currentArtikel);
        }

        private void Umlagerung()
        {
            _applicationController.NavigateToUmlagerung(_currentArtikel);
        }
    }
}
