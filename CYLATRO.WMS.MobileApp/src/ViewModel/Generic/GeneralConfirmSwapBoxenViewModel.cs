/*
 * Shared base for a page where the user confirms swapping two box places and can look at the
 * articles in each. The constructor builds two article list sub-view-models and three commands.
 * Subclasses supply the two boxes, the swap itself and what showing a box's articles does. When
 * the page is pushed, RefreshArtikelLists points each list request at its box's key and sets each
 * list's title. The swap command first asks for confirmation and passes SwapBoxes as the action
 * for the accept button. Exception handlers on both list requests are attached on appearing and
 * detached on disappearing.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using PageViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.PageViewModel;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public abstract class GeneralConfirmSwapBoxenViewModel : PageViewModel
    {
        protected GeneralConfirmSwapBoxenViewModel(IPageViewModelParams parameters) : base(parameters)
        {
            // The two lists differ only in their request interface type, which keeps the first-box
            // and second-box requests separate.
            FirstBoxArtikelListViewModel  = this.CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel, IGetAllArtikelInFirstBoxServiceRequest>>(null);
            SecondBoxArtikelListViewModel = this.CreateSubViewModel<ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel, IGetAllArtikelInSecondBoxServiceRequest>>(null);

            // Both lists share one filter, so an article whose current quantity is zero or less is
            // hidden in either box.
            FirstBoxArtikelListViewModel.ItemFilter  = ArtikelFilter;
            SecondBoxArtikelListViewModel.ItemFilter = ArtikelFilter;

            ShowArtikelListButtonTitle = LocalizationProvider.Localize("ConfirmSwapBoxen_ShowArtikel_Button_Title");

            // The lambdas read FirstBox and SecondBox each time the command runs, not once here. A
            // subclass's box values are therefore used even if they are set after this base
            // constructor finishes.
            ShowFirstArtikelListCommand   = CreateCommand(() => ConfirmShowArtikel(FirstBox), $"{nameof(ShowFirstArtikelListCommand)}");
            ShowSecoundArtikelListCommand = CreateCommand(() => ConfirmShowArtikel(SecondBox), $"{nameof(ShowSecoundArtikelListCommand)}");
            SwapBoxesCommand              = CreateCommand(ConfirmSwapBoxes, $"{nameof(SwapBoxesCommand)}");
        }

        public abstract BoxPlatz FirstBox { get; }
        public abstract BoxPlatz SecondBox { get; }

        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel, IGetAllArtikelInFirstBoxServiceRequest> FirstBoxArtikelListViewModel { get; set; }
        public ServiceListRequestListViewModel<ArtikelInBox, ArtikelInBoxPreviewModel, IGetAllArtikelInSecondBoxServiceRequest> SecondBoxArtikelListViewModel { get; set; }

        public string Instruction { get; set; }

        public RelayCommand ShowFirstArtikelListCommand { get; }
        public RelayCommand ShowSecoundArtikelListCommand { get; }
        public string ShowArtikelListButtonTitle { get; }

        public RelayCommand SwapBoxesCommand { get; }
        public string SwapBoxesButtonTitle { get; protected set; }

        protected abstract void SwapBoxes();
        protected abstract void ConfirmShowArtikel(BoxPlatz selectedBox);

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            // Every += here has a matching -= in OnDisappearing. Without it, repeated appear and
            // disappear cycles would stack duplicate handler calls.
            FirstBoxArtikelListViewModel.ServiceRequest.OnThrewException  += HandleOptionalListException;
            SecondBoxArtikelListViewModel.ServiceRequest.OnThrewException += HandleOptionalListException;

            // The lists are refreshed only when isPushed is true. Any other appearance keeps the
            // list state already set.
            if (isPushed)
            {
                RefreshArtikelLists();
            }
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            FirstBoxArtikelListViewModel.ServiceRequest.OnThrewException  -= HandleOptionalListException;
            SecondBoxArtikelListViewModel.ServiceRequest.OnThrewException -= HandleOptionalListException;
        }

        protected void ConfirmSwapBoxes()
        {
            var title        = LocalizationProvider.Localize("ConfirmSwapBoxen_Confirmation_Title");
            var message      = LocalizationProvider.Localize("ConfirmSwapBoxen_Confirmation_Message");
            var acceptButton = LocalizationProvider.Localize("ConfirmSwapBoxen_Confirmation_Accept_Button");
            var cancelButton = LocalizationProvider.Localize("ConfirmSwapBoxen_Confirmation_Cancel_Button");

            // SwapBoxes is passed alongside the accept button text. The cancel button has no
            // action.
            AlertService.DisplayAlert(title, message, acceptButton, SwapBoxes, cancelButton);
        }

        protected virtual void RefreshArtikelLists()
        {
            // If either box is null, nothing changes, and both lists keep their previous PlatzId
            // and title.
            if (FirstBox is null || SecondBox is null)
            {
                return;
            }

            // Each request is keyed by the box's Key. The titles use BoxPlatzId, the value shown
            // to the user.
            FirstBoxArtikelListViewModel.ServiceListRequest.PlatzId  = FirstBox.Key;
            SecondBoxArtikelListViewModel.ServiceListRequest.PlatzId = SecondBox.Key;

            FirstBoxArtikelListViewModel.Title  = LocalizationProvider.Localize("ConfirmSwapBoxen_ArtikelList_Title", FirstBox.BoxPlatzId);
            SecondBoxArtikelListViewModel.Title = LocalizationProvider.Localize("ConfirmSwapBoxen_ArtikelList_Title", SecondBox.BoxPlatzId);
        }

        private bool ArtikelFilter(ArtikelInBoxPreviewModel artikelInBoxPreviewModel)
        {
            // Example: MengeAktuell 0 or -1 is filtered out, while 0.5 is kept.
            return artikelInBoxPreviewModel.DefinedModel.MengeAktuell > 0m;
        }
    }
}
