/*
 * A popup for editing one article detail held by _infoDomain.ChangeArtikelDetailServiceRequest. It
 * shows the detail's CustomName and old value, and takes a new value typed or scanned into
 * NewValue. On confirm, the input is reduced to its GTIN when it parses as EAN-128 with one,
 * written into the request's ArtikelDetail, and the request is refreshed. Cancel closes the popup,
 * and leaving the page cancels the request.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.Domain.EAN128;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.Pages
{
    public class ChangeArtikelDetailViewModel : PageViewModel, IPopupViewModel
    {
        private readonly IInfoDomain _infoDomain;

        public ChangeArtikelDetailViewModel(
            IPageViewModelParams parameters,
            IInfoDomain infoDomain)
            : base(parameters)
        {
            _infoDomain = infoDomain ?? throw new ArgumentNullException(nameof(infoDomain));
            // The null-conditional reads let the popup be built even without a request or detail,
            // in which case the name is null.
            Title = LocalizationProvider.Localize("ChangeArtikelDetail_Title", _infoDomain.ChangeArtikelDetailServiceRequest?.ArtikelDetail?.CustomName);
            ValueTitle = _infoDomain.ChangeArtikelDetailServiceRequest?.ArtikelDetail?.CustomName;
            CancelButtonTitle = LocalizationProvider.Localize("ChangeArtikelDetail_Cancel");
            ConfirmationButtonTitle = LocalizationProvider.Localize("ChangeArtikelDetail_Submit");

            CancelCommand = CreateCommand(Cancel, "CancelCommand");
            ConfirmationCommand = CreateCommand(ChangeDetail, CanExecuteChangeDetail, "ConfirmationCommand");
            DesiredFocusIdentifier = "Value";
        }

        public string ValueTitle { get; }
        public string CancelButtonTitle { get; }
        public RelayCommand CancelCommand { get; }
        public string ConfirmationButtonTitle { get; }
        public RelayCommand ConfirmationCommand { get; }
        public override bool IsAutoCamScanVisible => false;

        public string OldValue => _infoDomain.ChangeArtikelDetailServiceRequest?.ArtikelDetail?.Value;

        private string _newValue;
        public string NewValue
        {
            get => _newValue;
            // Each change re-evaluates whether ConfirmationCommand can run.
            set => HandleInput(ref _newValue, value, ConfirmationCommand);
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);
            _infoDomain.ChangeArtikelDetailServiceRequest.Cancel();
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            NewValue = input;
            // A scan replaces the input and confirms at once if the value is not empty.
            ConfirmationCommand.ExecuteIfCan(null, true);
        }

        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }

        private void ChangeDetail()
        {
            // If SubmitInputCommand returns true, the input has been handled there and nothing is
            // saved.
            if (SubmitInputCommand(NewValue, s => NewValue = s)) return;
            HandleEan128Input(NewValue);

            // Requires the request and its ArtikelDetail to exist when confirming. The value
            // written is the GTIN if the input parsed to one.
            _infoDomain.ChangeArtikelDetailServiceRequest.ArtikelDetail.Value = NewValue;
            _infoDomain.ChangeArtikelDetailServiceRequest.Refresh();
        }

        private bool CanExecuteChangeDetail()
        {
            // Only null or "" disables confirming. Whitespace such as "  " still enables it.
            return !string.IsNullOrEmpty(NewValue);
        }

        private void HandleEan128Input(string input)
        {
            var value = Ean128Parser.Parse(input, false);
            // Without a GTIN, the input is kept as entered. With one, the whole input is replaced
            // by just the GTIN.
            if (string.IsNullOrWhiteSpace(value.GTIN))
            {
                return;
            }

            NewValue = value.GTIN;
        }
    }
}
