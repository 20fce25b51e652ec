/*
 * Backs a popup keypad for entering a purchase price. Each key press appends to EinkaufswertText,
 * whose setter parses the text into Result, or clears Result and broadcasts an error when parsing
 * fails. Each change of Result re-evaluates the confirm command. That command is enabled only for
 * a value above zero and hands the value to the incoming-goods object through EnterEinkaufswert.
 * Cancel closes the popup, and Clean empties the text.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class EnterEinkaufspreisViewModel : CYLATRO.WMS.MobileApp.ViewModel.Base.PageViewModel, IPopupViewModel
    {
        private readonly IBaseWareneingang _wareneingang;
        private string _einkaufswertText;
        private decimal? _result;

        public EnterEinkaufspreisViewModel(CYLATRO.WMS.MobileApp.ViewModel.Base.IPageViewModelParams parameters, IBaseWareneingang wareneingang)
            : base(parameters)
        {
            _wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            EkTitle = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_Title");

            // The separator key shows the localization culture's decimal separator. The cast
            // throws if the provider does not implement ICultureInfoContainer, and a null culture
            // leaves the text null.
            SeparatorButtonText = ((ICultureInfoContainer)LocalizationProvider).CultureInfo?.NumberFormat.NumberDecimalSeparator;
            ConfirmationButtonTitle = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_SubmitButton");
            CancelButtonTitle = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_CancelButton");
            CleanButtonText = LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_CleanButton");

            ConfirmationCommand = CreateCommand(SubmitEk, IsSubmitEkButtonEnabled);
            CancelCommand = CreateCommand(Cancel);
            CleanCommand = CreateCommand(Clean);
            // The command parameter is cast to string, so each key must pass its character as a
            // string.
            NumberCommand = CreateCommand(new Action<object>(o => HandleNumberInput((string)o)));
        }

        public string EkTitle { get; set; }

        public string CleanButtonText { get; }

        public string ConfirmationButtonTitle { get; }

        public string CancelButtonTitle { get; }

        public string SeparatorButtonText { get; }

        public RelayCommand ConfirmationCommand { get; }

        public RelayCommand CancelCommand { get; }

        public RelayCommand CleanCommand { get; }

        public RelayCommand NumberCommand { get; }

        public decimal? Result
        {
            get => _result;
            private set
            {
                Set(ref _result, value);
                // Without this call, the confirm button would keep its previous enabled state
                // after Result changes.
                ConfirmationCommand.OnCanExecuteChanged();
            }
        }

        public string EinkaufswertText
        {
            get => _einkaufswertText;
            private set
            {
                // Set returns false for an unchanged text, so parsing and any error broadcast
                // happen only on a real change.
                if (!Set(ref _einkaufswertText, value))
                {
                    return;
                }

                // The parse uses the current thread culture, so "12.5" gives 12.5 where the dot is
                // the separator. An empty string fails to parse, so Clean on non-empty text
                // broadcasts the empty-price error and sets Result to null, while Clean on
                // already-empty text does nothing.
                if (decimal.TryParse(value, out var result))
                {
                    Result = result;
                }
                else
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error, LocalizationProvider.Localize("Wareneingang_EnterEinkaufspreis_EinkaufspreisEmpty"));
                    Result = null;
                }
            }
        }

        private void Cancel()
        {
            PopupNavigationService.ClosePopup();
        }

        private void SubmitEk()
        {
            // Result.Value is read without a check, because the command can only execute while
            // Result holds a positive value.
            _wareneingang.EnterEinkaufswert(Result.Value);
        }

        private bool IsSubmitEkButtonEnabled()
        {
            return Result.HasValue && Result.Value > 0;
        }

        private void Clean()
        {
            EinkaufswertText = string.Empty;
        }

        private void HandleNumberInput(string input)
        {
            // The first key press appends to a null text, and string concatenation treats null as
            // empty, so the result is just the input.
            EinkaufswertText += input;
        }
    }
}
