/*
 * A page model that lists the articles of one inventory count and books that count when the done
 * command runs. The constructor creates a list sub view model typed by the request and preview
 * parameters. OnAppearing subscribes to the list's exception and selection events, points its
 * request at InventurId with GetAllArtikel false, then calls RefreshIfBlank. OnDisappearing
 * removes both handlers. Selecting an article opens its information through the application
 * controller. Set InventurId before the page appears, because it is copied into the request only
 * at that point.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    /// <summary>
    /// TGetArtikelServiceRequest is the request class the list uses to fetch BuchenArtikel.
    /// TBuchenArtikelPreviewModel is the preview type created for each fetched article.
    /// </summary>
    public class ArtikelBuchenViewModel<TGetArtikelServiceRequest, TBuchenArtikelPreviewModel>
        : PageViewModel
        where TGetArtikelServiceRequest
            : class, IGetBuchenArtikelForInventur
        where TBuchenArtikelPreviewModel : BuchenArtikelPreviewModel
    {
        private readonly IApplicationController _applicationController;
        private readonly IInventurDomain _inventurDomain;

        public ArtikelBuchenViewModel(
            IPageViewModelParams parameters,
            IInventurDomain inventurDomain,
            IApplicationController applicationController)
            : base(parameters)
        {

            _applicationController = applicationController
                ?? throw new System.ArgumentNullException(nameof(applicationController));
            _inventurDomain = inventurDomain 
                ?? throw new System.ArgumentNullException(nameof(inventurDomain));

            DoneButtonTitle = LocalizationProvider.Localize("Inventur_Buchen_Done_Button_Title");
            DoneCommand = CreateCommand(Buchen);

            ArtikelListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<
                BuchenArtikel,
                TBuchenArtikelPreviewModel,
                TGetArtikelServiceRequest>>();
        }

        public ServiceListRequestListViewModel<BuchenArtikel,
            TBuchenArtikelPreviewModel, TGetArtikelServiceRequest> ArtikelListViewModel { get; }

        public string DoneButtonTitle { get; }

        public RelayCommand DoneCommand { get; }

        public int InventurId { get; set; }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Handlers added here are removed in OnDisappearing. Without that, each further
            // appearance would add another subscription and run the handlers again.
            ArtikelListViewModel.ServiceListRequest.OnThrewException 
                += HandleOptionalListException;
            ArtikelListViewModel.OnSelectedItemChanged += OnSelectedArtikelChanged;

            // The request fields are rewritten on every appearance, so a changed InventurId takes
            // effect the next time the page shows. RefreshIfBlank comes after them so that any
            // load it starts uses these values.
            ArtikelListViewModel.ServiceListRequest.InventurId = InventurId;
            ArtikelListViewModel.ServiceListRequest.GetAllArtikel = false;
            ArtikelListViewModel.RefreshIfBlank();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            ArtikelListViewModel.ServiceListRequest.OnThrewException 
                -= HandleOptionalListException;
            ArtikelListViewModel.OnSelectedItemChanged -= OnSelectedArtikelChanged;
        }

        private void OnSelectedArtikelChanged(BuchenArtikelPreviewModel artikelPreviewModel)
        {
            // A null selection, such as a cleared one, opens nothing.
            if (artikelPreviewModel == null)
            {
                return;
            }

            _applicationController.ShowArtikelInformationen(artikelPreviewModel.DefinedModel);
        }

        private void Buchen()
        {
            // Books whatever InventurId currently holds. A value of 0 is passed on as it is.
            _inventurDomain.BucheInventur(InventurId);
        }
    }
}
