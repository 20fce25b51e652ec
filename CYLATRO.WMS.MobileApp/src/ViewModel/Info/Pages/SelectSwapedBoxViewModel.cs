/*
 * Lets the user choose a second box on the same storage place to swap with a box chosen earlier.
 * SetBox must be called before the page appears: it stores the first box, hides it from the list,
 * points the list request at that box's WarenLagerPlatzKey and builds the title and instruction.
 * Each time the page appears, the list is reloaded; picking a box passes both boxes to
 * IInfoDomain.SwapedBoxSelected.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.RollendeKommissionierung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class SelectSwapedBoxViewModel : PageViewModel
    {
        private readonly IInfoDomain _infoDomain;
        private string _instruction;
        /// <summary>
        /// Set only by SetBox; the list filter, the request and the selection handler all depend on
        /// it.
        /// </summary>
        private BoxPlatzAllInfo _firstBox;

        public SelectSwapedBoxViewModel(IPageViewModelParams parameters, IInfoDomain infoDomain) : base(parameters)
        {
            _infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));

            BoxPlatzAllInfoListViewModel =
                this.CreateSubViewModel<ServiceListRequestListViewModel<BoxPlatzAllInfo, BoxPlatzAllInfoViewModel, IGetBoxenInfoForLagerPlatzServiceRequest>>();
        }

        public ServiceListRequestListViewModel<BoxPlatzAllInfo, BoxPlatzAllInfoViewModel, IGetBoxenInfoForLagerPlatzServiceRequest> BoxPlatzAllInfoListViewModel { get; set; }

        public string Instruction
        {
            get => _instruction;
            set => Set(ref _instruction, value);
        }

        public void SetBox(BoxPlatzAllInfo selectedBox)
        {
            _firstBox = selectedBox;

            // The filter matches on Key, so the first box is never offered as its own swap
            // partner.
            BoxPlatzAllInfoListViewModel.ItemFilter = b => b.BoxPlatz.Key != _firstBox.Key;
            BoxPlatzAllInfoListViewModel.ServiceListRequest.PlatzId = _firstBox.WarenLagerPlatzKey;

            Title = LocalizationProvider.Localize("Info_SelectSwapedBox_Title", _firstBox.WarenlagerPlatz);
            Instruction = LocalizationProvider.Localize("Info_SelectSwapedBox_Instruction", _firstBox.BoxPlatzId);
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);
            BoxPlatzAllInfoListViewModel.Cancel();
            BoxPlatzAllInfoListViewModel.OnSelectedItemChanged += OnSelectedBoxChanged;

            BoxPlatzAllInfoListViewModel.Cancel();
            BoxPlatzAllInfoListViewModel.ServiceListRequest.OnThrewException += ExceptionHandler.HandleException;
            // Reloads the boxes on every appearance, using the PlatzId set in SetBox.
            BoxPlatzAllInfoListViewModel.ServiceListRequest.Refresh();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            BoxPlatzAllInfoListViewModel.OnSelectedItemChanged -= OnSelectedBoxChanged;
            BoxPlatzAllInfoListViewModel.ServiceListRequest.OnThrewException -= ExceptionHandler.HandleException;
        }

        private void OnSelectedBoxChanged(BoxPlatzAllInfoViewModel viewModel)
        {
            // Empty selections, and items without a BoxPlatz, are ignored.
            if (viewModel?.BoxPlatz == null)
            {
                return;
            }

            _infoDomain.SwapedBoxSelected(_firstBox, viewModel.BoxPlatz);
        }
    }
}
