/*
 * Lets the user pick an inventory to work on in one of three ways: typing or scanning its id,
 * choosing it from a loaded list, or creating a new one when rights and options allow. Every path
 * ends in ContinueWithInventur, which either starts booking for an already counted inventory
 * through InventurDomain.OnInventurBuchen or hands the inventory to InventurDomain.Inventur. The
 * get and create requests are subscribed to progress, error and success handlers in OnAppearing,
 * and cancelled and unsubscribed in OnDisappearing, so their results are handled only while the
 * page is shown. Creation either runs directly or goes through a popup that shares the same create
 * request.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Inventur
{
    public class SelectInventurViewModel : PageViewModel
    {
        public ServiceRequestItemViewModelListViewModel<Model.Inventur.Inventur, InventurItemViewModel> InventurListViewModel { get; }

        public IInventurDomain InventurDomain { get; }

        public string InventurIdTitle { get; protected set; }

        public string SubmitButtonText { get; protected set; }

        public string CreateInventurButtonText { get; }

        public string Instruction { get; protected set; }

        public RelayCommand SubmitInventurIdCommand { get; }

        public RelayCommand SubmitCreateInventurCommand { get; }

        public string InventurId {
            get => _inventurId;
            set => HandleInput(ref _inventurId, value, SubmitInventurIdCommand);
        }

        /// <summary>
        /// Requires both the InventurAnlegen right and the IsCreateInventurActive option to be
        /// true. A missing user state or missing options makes the comparison with true fail, so
        /// the button stays hidden.
        /// </summary>
        public bool IsCreateInventurCommandButtonVisible =>
            UserStateViewModel?.UserState?.HasRight(MobileRechtKey.InventurAnlegen) == true &&
            UserStateViewModel?.UserState?.Options?.IsCreateInventurActive == true;

        /// <summary>
        /// Separate dialog ids keep the two progress indicators apart, so the end of one request
        /// does not dismiss the other request's dialog.
        /// </summary>
        private const string GetInventurProgressDialogId = "SelectInventurViewModel.GetInventur";
        private const string CreateInventurProgressDialogId = "SelectInventurViewModel.CreateInventur";

        private readonly IGetInventurServiceRequest _getInventurServiceRequest;
        private readonly ICreateInventurServiceRequest _createInventurServiceRequest;
        private string _inventurId;
        
        public SelectInventurViewModel(
            IPageViewModelParams parameters,
            IInventurDomain inventur,
            IGetInventurServiceRequest getInventurServiceRequest,
            ICreateInventurServiceRequest createInventurServiceRequest) : base(parameters)
        {
            InventurDomain = inventur ?? throw new ArgumentNullException(nameof(inventur));
            _getInventurServiceRequest = getInventurServiceRequest ?? throw new ArgumentNullException(nameof(getInventurServiceRequest));
            _createInventurServiceRequest = createInventurServiceRequest ?? throw new ArgumentNullException(nameof(createInventurServiceRequest));

            InventurListViewModel = CreateSubViewModel<ServiceListRequestListViewModel<Model.Inventur.Inventur, InventurItemViewModel, IGetInventurenServiceRequest>>();

            Title = LocalizationProvider.Localize("Inventur_SelectInventur_Title");
            Instruction = LocalizationProvider.Localize("Inventur_SelectInventur_Instruction");
            InventurIdTitle = LocalizationProvider.Localize("Inventur_SelectInventur_InventurId");
            SubmitButtonText = LocalizationProvider.Localize("Inventur_SelectInventur_Submit_Button_Title");
            CreateInventurButtonText = LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventur_Button_Title");

            DesiredFocusIdentifier = nameof(InventurId);
            DoPlayReadySoundOnAppearing = true;
            SubmitInventurIdCommand = CreateCommand(SubmitInventurId, IsSubmitInventurIdCommandButtonEnabled);
            // The create command's CanExecute reuses the visibility check, so the command cannot
            // run while the button is hidden.
            SubmitCreateInventurCommand = CreateCommand(CreateInventur, () => IsCreateInventurCommandButtonVisible);
        }

        /// <summary>
        /// Enables submit only when the id has at least one non-whitespace character; null, empty
        /// and '  ' all return false.
        /// </summary>
        public bool IsSubmitInventurIdCommandButtonEnabled()
        {
            if (string.IsNullOrWhiteSpace(InventurId))
            {
                return false;
            }

            return true;
        }

        public override void Reset()
        {
            base.Reset();
            // Clearing the id through the property rather than the field also routes it through
            // HandleInput.
            InventurId = null;
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            
            // Handlers are added on every appearance and removed in matching pairs in
            // OnDisappearing; without the removals, a repeated appearance would handle each result
            // more than once.
            _getInventurServiceRequest.OnIsRefreshingChanged += GetInventur_OnIsRefreshingChanged;
            _getInventurServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            _getInventurServiceRequest.OnSucceeded += GetInventur_OnSucceeded;

            _createInventurServiceRequest.OnIsRefreshingChanged += CreateInventur_OnIsRefreshingChanged;
            _createInventurServiceRequest.OnThrewException += ExceptionHandler.HandleException;
            _createInventurServiceRequest.OnSucceeded += CreateInventur_OnSucceeded;

            InventurListViewModel.OnSelectedItemChanged += InventurListViewModel_OnSelectedItemChanged;
            
            // The list is reloaded on every appearance, so inventories created or changed
            // elsewhere show up when the user returns to the page.
            InventurListViewModel.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            _getInventurServiceRequest.Cancel();
            _getInventurServiceRequest.OnIsRefreshingChanged -= GetInventur_OnIsRefreshingChanged;
            _getInventurServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            _getInventurServiceRequest.OnSucceeded -= GetInventur_OnSucceeded;

            _createInventurServiceRequest.Cancel();
            _createInventurServiceRequest.OnIsRefreshingChanged -= CreateInventur_OnIsRefreshingChanged;
            _createInventurServiceRequest.OnThrewException -= ExceptionHandler.HandleException;
            _createInventurServiceRequest.OnSucceeded -= CreateInventur_OnSucceeded;

            InventurListViewModel.Cancel();
            InventurListViewModel.OnSelectedItemChanged -= InventurListViewModel_OnSelectedItemChanged;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // A scan fills the id field and submits at once; ExecuteIfCan makes a blank scan do
            // nothing, because submit is disabled for it.
            InventurId = input;
            SubmitInventurIdCommand.ExecuteIfCan();
        }

        private void InventurListViewModel_OnSelectedItemChanged(InventurItemViewModel selectedItem)
        {
            // Also ends the handler when the selection is cleared below, in case that clearing
            // raises the event again.
            if (selectedItem == null)
            {
                return;
            }

            ContinueWithInventur(selectedItem.Inventur);
            // Clears the selection so the same row can be picked again later.
            InventurListViewModel.SelectedItem = null;
        }

        private void SubmitInventurId()
        {
            // When SubmitInputCommand returns true, the input counts as handled there and no
            // lookup is sent.
            if (SubmitInputCommand(InventurId, s => { InventurId = s; }))
            {
                return;
            }

            // The TryParse result is ignored, so non-numeric input such as 'A12' leaves inventurId
            // at 0 and 0 is still sent; '42' sends 42.
            int.TryParse(InventurId, out int inventurId);

            _getInventurServiceRequest.InventurId = inventurId;
            _getInventurServiceRequest.Refresh();
        }

        private void GetInventur_OnSucceeded()
        {
            // A successful lookup continues exactly as if the inventory had been chosen from the
            // list.
            var inventur = this._getInventurServiceRequest.Result;
            ContinueWithInventur(inventur);
        }

        private void CreateInventur_OnSucceeded()
        {
            // The result is captured in a local before the Reset below, so the accept callback
            // still continues with this inventory.
            var inventur = this._createInventurServiceRequest.Result;

            // Accept continues with the new inventory; cancel only reloads the list, where the new
            // inventory can be picked later.
            AlertService.DisplayAlert(
                LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Title"),
                LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Message", inventur.VerbliebeneElemente),
                LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Accept"),
                () => ContinueWithInventur(inventur),
                LocalizationProvider.Localize("Inventur_SelectInventur_CreateInventurAlert_Cancel"),
                () => InventurListViewModel.Refresh()
            );

            _createInventurServiceRequest.Reset();
        }

        private void ContinueWithInventur(Model.Inventur.Inventur inventur)
        {
            // A counted inventory skips counting and goes straight to booking with the flag true;
            // if no handler is attached to OnInventurBuchen, nothing happens.
            if (inventur.Status == InventurStatus.Gezaehlt)
            {
                InventurDomain.OnInventurBuchen?.Invoke(inventur, true);
                return;
            }

            // For any other status, the domain receives the inventory as its current one.
            InventurDomain.Inventur = inventur;
        }

        private void GetInventur_OnIsRefreshingChanged(bool isRefreshing)
        {
            // Shows the lookup's progress dialog while its refresh flag is true and dismisses it
            // when the flag turns false.
            if (isRefreshing)
            {
                ProgressService.Show(GetInventurProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(GetInventurProgressDialogId);
            }
        }

        private void CreateInventur_OnIsRefreshingChanged(bool isRefreshing)
        {
            if (isRefreshing)
            {
                ProgressService.Show(CreateInventurProgressDialogId);
            }
            else
            {
                ProgressService.Dismiss(CreateInventurProgressDialogId);
            }
        }

        private void CreateInventur()
        {
            // With the manual place-count option on, a popup opens with the same create request,
            // so its success still reaches CreateInventur_OnSucceeded through the handler added in
            // OnAppearing; otherwise the request runs at once.
            if (UserStateViewModel?.UserState?.Options?.IstCreateInventurNumberOfPlatzManuel == true)
            {
                var createInventurViewModel = ViewModelFactory.CreateViewModel<CreateInventurViewModel>(_createInventurServiceRequest);
                PopupNavigationService.DisplayPopup("Inventur.SelectAnzahlPlatz", createInventurViewModel);
            }
            else
            {
                _createInventurServiceRequest.Refresh();
            }
        }
    }
}
