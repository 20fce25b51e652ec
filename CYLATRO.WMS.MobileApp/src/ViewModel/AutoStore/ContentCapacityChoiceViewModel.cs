/*
 * Popup that asks how full an AutoStore bin is. The user picks a fraction from a list or scans or
 * types a content code. Both paths build an AutoStoreBinContent, pass it to CallbackAction and
 * close the popup. CallbackAction must be set before a selection is made.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.AutoStore
{
    using System;
    using System.Collections.Generic;

    using CYLATRO.MobileApp.Shared.Core;
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Model.AutoStore;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;

    public class ContentCapacityChoiceViewModel : PageViewModel, IPopupViewModel
    {
        private ContentCapacityViewModel _selectedContentCapacity;
        private string _input;

        public ContentCapacityChoiceViewModel(IPageViewModelParams parameters)
            : base(parameters)
        {
            this.Title = this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_Title");
            this.Instruction = this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_Instruction");
            this.InputTitle = this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_Input_Title");
            this.CancelButtonTitle = this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_Cancel");

            // Puts the initial focus on the input field, so a scan lands there without a tap.
            this.DesiredFocusIdentifier = nameof(this.Input);

            this.ContentCapacitys = new List<ContentCapacityViewModel>();
            var autoStoreState = AutoStoreDomain.AutoStoreState;
            var contentCapacitySteps = autoStoreState.ContentCapacitySteps;
            // Lists the fractions from full down to empty. For example, with 4 steps this gives 1,
            // 0.75, 0.5, 0.25 and 0, so there are steps + 1 entries.
            for (var i = contentCapacitySteps; i >= 0; i--)
            {
                var capacity = (decimal)i / contentCapacitySteps;
                this.ContentCapacitys.Add(this.CreateViewModel<ContentCapacityViewModel>(capacity));
            }

            this.SubmitCommand = this.CreateCommand(this.Submit, this.CanSubmit, nameof(this.SubmitCommand));
            this.CancelCommand = this.CreateCommand(this.Cancel, nameof(this.CancelCommand));
        }

        public string Instruction { get; }
        public string InputTitle { get; }

        public Action<AutoStoreBinContent> CallbackAction
        {
            get;
            set;
        }

        public List<ContentCapacityViewModel> ContentCapacitys { get; }

        public string CancelButtonTitle { get; }

        public RelayCommand SubmitCommand { get; }
        public RelayCommand CancelCommand { get; }

        public string Input
        {
            get => this._input;
            set => this.HandleInput(
                ref this._input,
                value,
                this.SubmitCommand);
        }

        public ContentCapacityViewModel SelectedContentCapacity
        {
            get => this._selectedContentCapacity;
            // Selecting an entry submits it at once and then resets the selection to null. The
            // list therefore shows no highlight, and tapping the same entry again still raises a
            // change.
            set
            {
                if (this.Set(ref this._selectedContentCapacity, value)
                    && value != null)
                {
                    this.ExecuteSelectContentCapacity(value.Capacity);
                    this.SelectedContentCapacity = null;
                }
            }
        }

        /// <summary>
        /// The child view models are created by this popup and are disposed with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var capacity in this.ContentCapacitys)
            {
                capacity.Dispose();
            }

            this.ContentCapacitys.Clear();
            base.Dispose(disposing);
        }

        /// <summary>
        /// A Bluetooth scan is handled like typed input followed by submit. Nothing is submitted if
        /// the input is empty.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            this.Input = input;
            this.SubmitCommand.ExecuteIfCan();
        }

        private bool CanSubmit()
        {
            return !string.IsNullOrEmpty(this.Input);
        }

        /// <summary>
        /// The shared input handling gets the first chance at the text, and a true result ends the
        /// submit here. Otherwise, a valid content code selects its fraction. Any other text
        /// reports an error naming the input and clears the field for the next scan.
        /// </summary>
        private void Submit()
        {
            if (this.SubmitInputCommand(this.Input, s => this.Input = s))
            {
                return;
            }

            if (this.InputToContentCapacity(this.Input, out var capacity))
            {
                this.ExecuteSelectContentCapacity(capacity);
                return;
            }

            this.TextBroadcastService.Broadcast(
                TextBroadcastType.ERROR,
                this.LocalizationProvider.Localize("AutoStore_ContentCapacityChoice_ContentCapacityScanError", this.Input));
            this.Input = string.Empty;
        }

        /// <summary>
        /// The code is checked against the configured step count. A valid code yields a numerator
        /// and denominator that are turned into a decimal fraction, so 3 and 4 give 0.75. On
        /// failure, capacity is 0 and the method returns false.
        /// </summary>
        private bool InputToContentCapacity(string scanInput, out decimal capacity)
        {
            var isValidScanBinContentCode = BinContentCodeValidator.ValidateScanBinContentCode(
                scanInput,
                this.AutoStoreDomain.AutoStoreState.ContentCapacitySteps,
                out var contentCode);

            if (isValidScanBinContentCode)
            {
                var (numerator, denominator) = BinContentCodeValidator.GetStepsFromContentCode(contentCode);
                capacity = (decimal)numerator / denominator;
                return true;
            }

            capacity = default;
            return false;
        }

        private void Cancel()
        {
            this.PopupNavigationService.ClosePopup();
        }

        private void ExecuteSelectContentCapacity(decimal capacity)
        {
            this.CallbackAction(new AutoStoreBinContent(capacity));
            this.PopupNavigationService.ClosePopup();
        }
    }
}
