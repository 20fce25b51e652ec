/*
 * Backs an on-screen keypad for entering a quantity, including simple arithmetic. Each key press
 * appends to a raw input string, which is evaluated with DataTable.Compute and parsed into Result.
 * The entry text shows the raw input, plus the computed value when an operator is present. Plus
 * and minus step the current value by one, falling back to the previous quantity. OK raises
 * OnInput with Result and is enabled only while Result has a value, while cancel raises OnCancel.
 */
using System;
using System.Data;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using BaseViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class MengeKeyboardViewModel : BaseViewModel
    {
        private readonly IMengeParser _mengeParser;
        private readonly IMengeFormatter _mengeFormatter;

        private decimal? _result;
        private string _entryText;
        private decimal? _previousMenge;
        /// <summary>
        /// Holds the raw keys typed so far; EntryText is what is shown and may add a computed
        /// result to it.
        /// </summary>
        private string _userInput = string.Empty;
        private string _placeholder;
        private bool _isPlaceholderVisible;

        public MengeKeyboardViewModel(IBaseViewModelParams parameters,
            IMengeParser mengeParser,
            IMengeFormatter mengeFormatter)
            : base(parameters)
        {
            _mengeParser = mengeParser ?? throw new ArgumentNullException(nameof(mengeParser));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            // The separator key shows the current culture's decimal separator; it stays null when
            // the provider has no culture.
            SeparatorButtonText = ((ICultureInfoContainer)LocalizationProvider).CultureInfo?.NumberFormat.NumberDecimalSeparator;
            CancelButtonText = LocalizationProvider.Localize("MengeKeyboard_Cancel_Button_Title");
            OkButtonText = LocalizationProvider.Localize("MengeKeyboard_OK_Button_Title");
            CleanButtonText = LocalizationProvider.Localize("MengeKeyboard_Clean_Button_Title");

            // OK stays disabled while the input does not evaluate to a number.
            OkCommand = CreateCommand(() => OnInput?.Invoke(_result), () => Result.HasValue);
            CancelCommand = CreateCommand(() => OnCancel?.Invoke());
            CleanCommand = CreateCommand(Clean);
            NumberCommand = CreateCommand(o => HandleNumberInput((string)o));
            FunctionCommand = CreateCommand(o => HandleFunctionInput((string)o));
            MinusCommand = CreateCommand(ExecuteMinusCommand);
            PlusCommand = CreateCommand(ExecutePlusCommand);
        }

        /// <summary>
        /// Event fired when a menge has been entered and confirmed
        /// </summary>
        public event Action<decimal?> OnInput;

        /// <summary>
        /// Event fired when the process is cancelled
        /// </summary>
        public event Action OnCancel;

        /// <summary>
        /// Text for the clean button
        /// </summary>
        public string CleanButtonText { get; }

        /// <summary>
        /// Text for the cancel button
        /// </summary>
        public string CancelButtonText { get; }

        /// <summary>
        /// Text for the ok button
        /// </summary>
        public string OkButtonText { get; }

        /// <summary>
        /// Text for the separator button
        /// </summary>
        public string SeparatorButtonText { get; }

        /// <summary>
        /// Command for the ok button
        /// </summary>
        public RelayCommand OkCommand { get; }
        
        /// <summary>
        /// Command for the cancel button
        /// </summary>
        public RelayCommand CancelCommand { get; }

        /// <summary>
        /// Command for the clean button
        /// </summary>
        public RelayCommand CleanCommand { get; }
        
        /// <summary>
        /// Command for the number field
        /// </summary>
        public RelayCommand NumberCommand { get; }

        /// <summary>
        /// Command for the function buttons
        /// </summary>
        public RelayCommand FunctionCommand { get; }

        /// <summary>
        /// Command for the minus button
        /// </summary>
        public RelayCommand MinusCommand { get; }

        /// <summary>
        /// Command for the plus button
        /// </summary>
        public RelayCommand PlusCommand { get; }

        /// <summary>
        /// Numeric result of the user input
        /// </summary>
        public decimal? Result
        {
            get => _result;
            private set
            {
                Set(ref _result, value);
                // Refreshing the OK command's state on every assignment keeps its enabled flag in
                // step with Result.
                OkCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Input field bound to entry
        /// </summary>
        public string EntryText
        {
            get => _entryText;
            set
            {
                if (Set(ref _entryText, value))
                {
                    UpdatePlaceholderVisibility();
                }
            }
        }

        public bool IsPlaceholderVisible
        {
            get => _isPlaceholderVisible;
            private set => Set(ref _isPlaceholderVisible, value);
        }

        public string Placeholder
        {
            get => _placeholder;
            private set
            {
                if (Set(ref _placeholder, value))
                {
                    UpdatePlaceholderVisibility();
                }
            }
        }

        public decimal? PreviousMenge
        {
            get => _previousMenge;
            set
            {
                if (Set(ref _previousMenge, value))
                {
                    // The previous quantity serves as placeholder text, shown only while the entry
                    // is empty.
                    Placeholder = value.HasValue
                                ? $"{value.Value}"
                                : null;
                }
            }
        }


        /// <summary>
        /// Resets the result, the shown text and the raw input together so the next key starts a
        /// fresh expression.
        /// </summary>
        public void Clean()
        {
            Result = null;
            EntryText = string.Empty;
            _userInput = string.Empty;
        }

        protected override void HandleBluetoothInputInMainThread(string input)
        {
            // The scanned text itself is ignored; a scan acts as pressing OK when a result exists.
            OkCommand.ExecuteIfCan(null, true);
        }

        private void HandleNumberInput(string input)
        {
            HandleInput(input);
        }

        private void HandleFunctionInput(string parameter)
        {
            HandleInput(parameter);
        }

        private void HandleInput(string input)
        {
            if (input == ".")
            {
                // The '.' key is stored as the culture separator, e.g. ',' under a culture that
                // uses a comma.
                _userInput += SeparatorButtonText;
            }
            else
            {
                _userInput += input;
            }

            ParseUserInput();

            UpdateText();
        }

        private void UpdateText()
        {
            // Example: keys 1, 2, +, 3 give raw input "12+3" and a shown text of "12+3 = "
            // followed by the formatted 15; plain numbers are shown as typed.
            if (_result.HasValue && (_userInput.Contains("+") || _userInput.Contains("-") || _userInput.Contains("*")))
            {
                var resultText = _mengeFormatter.FormatMenge(_result.Value);
                EntryText = string.Format(_userInput + " = " + resultText);
            }
            else
            {
                EntryText = _userInput;
            }
        }

        private void ParseUserInput()
        {
            var dataTable = new DataTable();
            try
            {
                // Commas become dots because DataTable expressions read the dot as the decimal
                // point, so "1,5*2" is evaluated as 1.5*2.
                var input = _userInput.Replace(",", ".");
                // Compute evaluates the whole expression; an incomplete one such as "12+" throws
                // and leaves Result null, which disables OK.
                var result = dataTable.Compute(input, string.Empty).ToString();
                Result = _mengeParser.ParseMenge(result);
            }
            catch (Exception)
            {
                Result = null;
            }
        }

        private void UpdatePlaceholderVisibility()
        {
            IsPlaceholderVisible = string.IsNullOrEmpty(EntryText) && !string.IsNullOrEmpty(Placeholder);
        }

        private void ExecuteMinusCommand()
        {
            // The base is the current result, else the previous quantity, else zero; e.g. no
            // result and a previous quantity of 5 gives 4. The raw input is replaced by the
            // formatted value, so further keys append to it.
            var result = (Result ?? PreviousMenge ?? 0) - 1;
            Result = result;
            EntryText = _userInput = _mengeFormatter.FormatMenge(result);
        }

        private void ExecutePlusCommand()
        {
            // Uses the same fallback as minus, stepping up by one.
            var result = (Result ?? PreviousMenge ?? 0) + 1;
            Result = result;
            EntryText = _userInput = _mengeFormatter.FormatMenge(result);
        }
    }
}
