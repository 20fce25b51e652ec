/*
 * Adds settings, sound, alert and action sheet services to the shared base view model, along with
 * helpers for scanned and typed input. HandleInput refuses to set a bound field while a progress
 * indicator, action sheet or alert is shown. SubmitInputCommand trims input and checks two special
 * forms. "#Repeat" replays the last broadcast. When a quantity setter is given and the setting
 * allows it, a "#"-prefixed positive quantity is also recognised. Either special form clears the
 * input field.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Runtime.CompilerServices;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public class BaseViewModel : CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel
    {
        /// <summary>
        /// The null check runs after the base constructor has already received parameters.
        /// </summary>
        public BaseViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            SettingsData = parameters.SettingsData;
            SoundPlayService = parameters.SoundPlayService;
            AlertService = parameters.AlertService;
            ActionSheetService = parameters.ActionSheetService;
        }

        public ISettingsData SettingsData { get; }

        public ISoundPlayService SoundPlayService { get; }

        public IAlertService AlertService { get; }
        public IActionSheetService ActionSheetService { get; }

        /// <summary>
        /// Bluetooth input is only checked for the repeat command; any other text is ignored here.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            HandleRepeatBroadcast(input);
        }

        /// <summary>
        /// Returns true only if the field value changed, and then refreshes submitCommand's
        /// can-execute state; propertyName defaults to the calling member's name.
        /// </summary>
        protected bool HandleInput(ref string field, string newValue = null,
            CYLATRO.MobileApp.Shared.Core.ViewModel.Base.RelayCommand submitCommand = null,
            [CallerMemberName] string propertyName = null)
        {
            if (ProgressService.IsShowingProgress())
            {
                Logger.Log($"HandleInput: Suppressing because progress {ProgressService.CurrentIdentifier} is shown");
                return false;
            }

            if (ActionSheetService.IsDisplayingActionSheet)
            {
                Logger.Log($"HandleInput: Suppressing because action sheet is shown");
                return false;
            }

            if (AlertService.IsDisplayingAlert)
            {
                Logger.Log($"HandleInput: Suppressing because alert is shown");
                return false;
            }

            if (Set(ref field, newValue, propertyName))
            {
                submitCommand?.OnCanExecuteChanged();
                return true;
            }

            return false;
        }

        protected bool SubmitInputCommand(string input, Action<string> inputSetter, Action<decimal> quantitySetter = null)
        {
            var trimmedInput = input?.Trim();
            // Repeat is checked first, so "#Repeat" never reaches quantity parsing.
            if (HandleRepeatBroadcast(trimmedInput))
            {
                inputSetter($"{string.Empty}");
                return true;
            }

            if (quantitySetter != null && HandleQuantityInput(trimmedInput, out var quantity))
            {
                inputSetter($"{string.Empty}");
                quantitySetter(quantity);
                return true;
            }

            // Ordinary input is passed on trimmed, and false tells the caller to handle it itself.
            inputSetter(trimmedInput);
            return false;
        }

        private bool HandleRepeatBroadcast(string input)
        {
            if (input?.Equals("#Repeat") == true)
            {
                TextBroadcastService.RepeatLastBroadcast();
                return true;
            }

            return false;
        }

        private bool HandleQuantityInput(string input, out decimal quantity)
        {
            // With the prefix enabled, "#12" parses "12" in the current culture and yields 12;
            // "#0", "#-3" or any exception from ParseMenge end with quantity -1 and false.
            if (SettingsData.QuantityPrefixEnabled && input?.StartsWith("#") == true)
            {
                try
                {
                    var parseString = input.Substring(1);
                    quantity = MengeParser.ParseMenge(parseString, LocalizationProvider.CultureInfo);
                    if (quantity > decimal.Zero)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }

            // -1 is the out value on every failing path.
            quantity = decimal.MinusOne;
            return false;
        }
    }
}
