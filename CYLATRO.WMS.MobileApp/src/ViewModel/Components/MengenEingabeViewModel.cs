/*
 * Holds a quantity that the user changes with plus and minus buttons, a number pad or a clear
 * button, and keeps it inside optional lower and upper bounds. Each accepted change is published
 * through OnMengeChanged and a formatted EntryText. Number pad digits are appended to the shown
 * text while a two-second timer runs, and start a new number once it has expired. A quantity mode
 * (Manual, Locked or List) decides how HandleMengenSelection treats a quantity offered by the
 * hosting code. The mode is stored per process controller type and reported as Manual while the
 * user state disables quantity entry, and the layout from SettingsData decides which number pad
 * views are visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using BaseViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class MengenEingabeViewModel : BaseViewModel
    {
        private readonly IMengeParser _mengeParser;
        private readonly IMengeFormatter _mengeFormatter;
        private readonly IStorage _storage;
        private readonly INavigationService _navigationService;
        private readonly IMengenEingabeModeFormatter _mengenEingabeModeFormatter;
        private readonly IUserState _userState;

        private decimal _menge;
        private bool _isEnabled;
        private string _entryText;
        private bool _isNumberAppendingActive;
        /// <summary>
        /// Set once the stored mode has been read, so later OnAppearing calls do not read it again
        /// and replace a mode chosen since then.
        /// </summary>
        private bool _didLoadMengenModeFromStorage;
        /// <summary>
        /// Cancelled and replaced each time appending starts, so only the most recent two-second
        /// window can end appending.
        /// </summary>
        private System.Threading.CancellationTokenSource _numberAppendingCancellationTokenSource;
        private MengenEingabeMode _currentMengenMode;
        private MengenEingabeLayout _currentLayout;
        private bool _isDefaultMengenEingabeVisible;
        private bool _isAdditionalMengeNumPadRowVisible;
        private bool _isMengenEingabeVerticalNumPadVisible;
        private bool _isMengenEingabeVisible;
        private decimal? _minMenge;
        private decimal? _maxMenge;

        public MengenEingabeViewModel(IBaseViewModelParams parameters, IMengeParser mengeParser,
            IMengeFormatter mengeFormatter, IStorage storage, INavigationService navigationService,
            IMengenEingabeModeFormatter mengenEingabeModeFormatter, IUserState userState) : base(parameters)
        {
            _mengeParser = mengeParser ?? throw new ArgumentNullException(nameof(mengeParser));
            _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _mengenEingabeModeFormatter = mengenEingabeModeFormatter ??
                                          throw new ArgumentNullException(nameof(mengenEingabeModeFormatter));
            _userState = userState ?? throw new ArgumentNullException(nameof(userState));

            // These fields are assigned directly rather than through Menge and IsEnabled, because
            // those setters notify the commands, which are only created at the end of the
            // constructor.
            _menge = decimal.One;
            _isEnabled = true;
            _isMengenEingabeVisible = true;
            AvailableMengenModes = new ObservableRangeCollection<MengenEingabeMode>
            {
                MengenEingabeMode.Manual,
                MengenEingabeMode.Locked,
                MengenEingabeMode.List
            };
            // If no process controller is known yet, the load fails and the mode falls back to
            // Manual; OnAppearing tries the load again later.
            InitializeMengenMode();

            SettingsData.PropertyChanged += SettingsData_PropertyChanged;
            // Assigns CurrentLayout, whose setter also computes the three number pad visibilities.
            UpdateCurrentLayout();

            CleanButtonText = LocalizationProvider.Localize("MengenEingabe_Clean_Button_Title");
            MengeTitle = LocalizationProvider.Localize("MengenEingabe_Menge");
            MengeModeTitle = LocalizationProvider.Localize("MengenEingabe_MengeMode");
            // Fills EntryText by hand, since the Menge setter that normally keeps it in sync was
            // bypassed above.
            UpdateEntryText();

            ToggleMengenModeCommand = CreateCommand(ExecuteToggleMengenMode, nameof(ToggleMengenMode));
            MinusCommand = CreateCommand(ExecuteMinusCommand, IsMinusButtonEnabled, nameof(MinusCommand));
            PlusCommand = CreateCommand(ExecutePlusCommand, IsPlusButtonEnabled, nameof(PlusCommand));
            CleanCommand = CreateCommand(ExecuteCleanCommand, nameof(CleanCommand));
            NumberCommand = CreateCommand(o => HandleNumberInput((string) o), nameof(NumberCommand));
        }

        public event Action<decimal> OnMengeChanged;

        public string CleanButtonText { get; }
        public string MengeTitle { get; }
        public string MengeModeTitle { get; }

        public ObservableRangeCollection<MengenEingabeMode> AvailableMengenModes { get; }

        public RelayCommand ToggleMengenModeCommand { get; }
        public RelayCommand MinusCommand { get; }
        public RelayCommand PlusCommand { get; }
        public RelayCommand CleanCommand { get; }
        public RelayCommand NumberCommand { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                // CurrentMengenMode and IsMengenModeEnabled are both derived from IsEnabled, so
                // their changes are raised here explicitly.
                if (Set(ref _isEnabled, value))
                {
                    MinusCommand.OnCanExecuteChanged();
                    PlusCommand.OnCanExecuteChanged();
                    OnPropertyChanged(nameof(CurrentMengenMode));
                    OnPropertyChanged(nameof(IsMengenModeEnabled));
                }
            }
        }

        public decimal Menge
        {
            get => _menge;
            set
            {
                // An invalid value is dropped silently, leaving Menge, EntryText and the buttons
                // as they were. A valid but equal value raises no OnMengeChanged, but EntryText is
                // still rewritten from the formatter.
                if (IsValidMenge(value))
                {
                    if (Set(ref _menge, value))
                        OnMengeChanged?.Invoke(Menge);

                    UpdateEntryText();
                    MinusCommand.OnCanExecuteChanged();
                    PlusCommand.OnCanExecuteChanged();
                }
            }
        }

        public decimal? MinMenge
        {
            get => _minMenge;
            set
            {
                Set(ref _minMenge, value);
                MinusCommand.OnCanExecuteChanged();
            }
        }

        public decimal? MaxMenge
        {
            get
            {
                const int defaultMaxMenge = 1;
                // Without quantity entry the upper bound becomes 1 unless a smaller one is set.
                // For example, null or 10 give 1, while 0.5 stays 0.5. The lifted comparison null
                // < 1 is false, which is why null also yields 1.
                if (!_userState.IsMengenEingabeEnabled && !(_maxMenge < defaultMaxMenge))
                    return defaultMaxMenge;

                return _maxMenge;
            }
            set
            {
                Set(ref _maxMenge, value);
                PlusCommand.OnCanExecuteChanged();
            }
        }

        public string EntryText
        {
            get => _entryText;
            private set => Set(ref _entryText, value);
        }

        public bool IsNumberAppendingActive
        {
            get => _isNumberAppendingActive;
            private set
            {
                // Every true restarts the two-second window, so each typed digit extends it; false
                // cancels any pending timer.
                Set(ref _isNumberAppendingActive, value);

                if (value)
                    StartNumberAppendingTimer();
                else
                    StopNumberAppendingTimer();
            }
        }

        public bool IsDefaultMengenEingabeVisible
        {
            get => _isDefaultMengenEingabeVisible;
            set => Set(ref _isDefaultMengenEingabeVisible, value);
        }

        public bool IsAdditionalMengeNumPadRowVisible
        {
            get => _isAdditionalMengeNumPadRowVisible;
            set => Set(ref _isAdditionalMengeNumPadRowVisible, value);
        }

        public bool IsMengenEingabeVerticalNumPadVisible
        {
            get => _isMengenEingabeVerticalNumPadVisible;
            set => Set(ref _isMengenEingabeVerticalNumPadVisible, value);
        }

        public bool IsMengenEingabeVisible
        {
            get => _isMengenEingabeVisible;
            set
            {
                if (Set(ref _isMengenEingabeVisible, value)) UpdateEingabeVisibilities();
            }
        }

        public MengenEingabeLayout CurrentLayout
        {
            get => _currentLayout;
            set
            {
                Set(ref _currentLayout, value);
                UpdateEingabeVisibilities();
            }
        }

        public bool IsMengenModeEnabled => IsEnabled && _userState.IsMengenEingabeEnabled;

        public MengenEingabeMode CurrentMengenMode
        {
            // While mode selection is disabled the stored mode is kept but reported as Manual, and
            // assignments are ignored.
            get => IsMengenModeEnabled ? _currentMengenMode : MengenEingabeMode.Manual;

            set
            {
                if (IsMengenModeEnabled)
                {
                    if (Set(ref _currentMengenMode, value))
                    {
                        if (SettingsData.BroadcastMengenEingabeModeInfo(value, _userState.Username))
                            TextBroadcastService.Broadcast(TextBroadcastType.Distribute,
                                _mengenEingabeModeFormatter.FormatEnum(value));

                        // A mode switch reapplies the upper bound as the offered quantity. For
                        // example, in List mode with MaxMenge 7 the quantity becomes 7. Without a
                        // bound nothing is adjusted.
                        var localMaxMenge = MaxMenge;
                        if (localMaxMenge != null)
                            HandleMengenSelection(localMaxMenge.Value);
                    }

                    // The mode is saved even when it did not change, under a key built from the
                    // current process controller's type name.
                    if (MengenModeStorageKey != null) _storage.SaveInt(MengenModeStorageKey, (int) value);
                }
            }
        }

        private string MengenModeStorageKey
        {
            get
            {
                var currentProcessController = _navigationService.GetCurrentProcessController();
                // Yields "<controller type name>_MengenMode", so each process type remembers its
                // own mode.
                return currentProcessController?.GetType().Name + "_MengenMode";
            }
        }

        public void SetAvailableMengenModes(params MengenEingabeMode[] modes)
        {
            // An empty list is rejected because ToggleMengenMode and the fallback below both need
            // at least one entry.
            if (modes.Length == 0)
                throw new ArgumentOutOfRangeException(nameof(modes), "At least one mode has to be provided");

            AvailableMengenModes.Clear();
            AvailableMengenModes.AddRange(modes, System.Collections.Specialized.NotifyCollectionChangedAction.Add);

            // If the current mode is no longer offered, the first given mode is written to the
            // field directly. This skips the broadcast, the storage write and the quantity
            // adjustment done by the setter.
            if (!AvailableMengenModes.Contains(CurrentMengenMode))
                Set(ref _currentMengenMode, AvailableMengenModes.First(), nameof(CurrentMengenMode));
        }

        public override void Reset()
        {
            base.Reset();

            // In Locked mode the quantity is kept across Reset; every other mode returns to 1.
            if (CurrentMengenMode != MengenEingabeMode.Locked)
                Menge = decimal.One;
        }

        public void HandleMengenSelection(decimal menge, decimal? mengeAufLagerplatz = null)
        {
            // Manual gives 1 while the input is visible, otherwise min(1, menge), so 0.25 gives
            // 0.25. Locked keeps Menge but caps it at the storage place stock when that is given,
            // so 5 with 3 on stock gives 3. List takes menge as is. All results still pass through
            // the Menge setter's bounds check.
            switch (CurrentMengenMode)
            {
                case MengenEingabeMode.Manual:
                    Menge = IsMengenEingabeVisible ? decimal.One : Math.Min(decimal.One, menge);
                    break;
                case MengenEingabeMode.Locked:
                    if (mengeAufLagerplatz != null)
                        Menge = Math.Min(Menge, mengeAufLagerplatz.Value);
                    break;
                case MengenEingabeMode.List:
                    Menge = menge;
                    break;
            }
        }

        public void SetDefaultMengenEingabeMode(MengenEingabeMode mengenEingabeMode)
        {
            // The default applies only if nothing was stored for this process type, with -1 being
            // the missing-value default. It writes the field directly, so nothing is saved or
            // broadcast.
            var localMode = _storage.LoadInt(MengenModeStorageKey, -1);
            if (localMode == -1) Set(ref _currentMengenMode, mengenEingabeMode, nameof(CurrentMengenMode));
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Retries the storage load in case no process controller existed during construction;
            // after a successful load this does nothing.
            LoadMengenModeFromStorage();
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the settings object from calling into this view model after
            // disposal.
            if (SettingsData != null) SettingsData.PropertyChanged -= SettingsData_PropertyChanged;
            base.Dispose(disposing);
        }

        private void ToggleMengenMode()
        {
            // IndexOf returns -1 for a mode not in the list, so the toggle then starts over at
            // index 0. With [Manual, Locked, List] and List current, (2 + 1) % 3 = 0 selects
            // Manual.
            var nextIndex = ((AvailableMengenModes.IndexOf(CurrentMengenMode) + 1) %
                             AvailableMengenModes.Count);

            CurrentMengenMode = AvailableMengenModes[nextIndex];
        }

        private void HandleNumberInput(string input)
        {
            try
            {
                // Within the appending window a digit is added to the shown text, so "1" then "2"
                // gives "12"; outside it a digit starts a new number. A parse exception is
                // swallowed and the quantity stays unchanged. A parsed value outside the bounds is
                // ignored by the Menge setter, but appending is still restarted.
                var newInput = IsNumberAppendingActive ? EntryText + input : input;
                Menge = _mengeParser.ParseMenge(newInput);
                IsNumberAppendingActive = true;
            }
            catch (Exception)
            {
            }
        }

        private void Clean()
        {
            Menge = decimal.One;
        }

        private void UpdateEntryText()
        {
            EntryText = _mengeFormatter.FormatMenge(Menge);
        }

        private bool IsValidMenge(decimal value)
        {
            // The upper bound is checked first. With a lower bound, value >= MinMenge decides, so
            // 0 passes when MinMenge is 0; without one the value must be positive. For example,
            // with MaxMenge 5 and no MinMenge, 0 fails, 5 passes and 6 fails.
            if (MaxMenge != null && value > MaxMenge.Value) return false;
            if (MinMenge != null) return value >= MinMenge.Value;
            return value > 0;
        }

        private bool IsPlusButtonEnabled()
        {
            // Tests a full step of 1, so with Menge 4.5 and MaxMenge 5 plus is disabled, even
            // though IncrementValue would clamp to 5.
            return IsEnabled && IsValidMenge(Menge + 1);
        }

        private bool IsMinusButtonEnabled()
        {
            return IsEnabled && IsValidMenge(Menge - 1);
        }

        private void DecrementValue()
        {
            // Falls back to 1 without a lower bound, so 1.5 steps down to 1 rather than 0.5.
            var minimum = MinMenge ?? decimal.One;
            Menge = Math.Max(minimum, Menge - 1);
        }

        private void IncrementValue()
        {
            // Clamps to the bound, so 4.5 with MaxMenge 5 gives 5. Without a bound, Menge++ still
            // goes through the setter's checks.
            if (MaxMenge != null)
                Menge = Math.Min(MaxMenge.Value, Menge + 1);
            else
                Menge++;
        }

        private void StartNumberAppendingTimer()
        {
            _numberAppendingCancellationTokenSource?.Cancel();
            _numberAppendingCancellationTokenSource = new System.Threading.CancellationTokenSource();

            // The continuation is scheduled on the caller's synchronization context, so the
            // property change is raised there; it is skipped if the token is cancelled.
            Task.Delay(2000, _numberAppendingCancellationTokenSource.Token)
                .ContinueWith(
                    t =>
                    {
                        // The number appending is restarted via number pad keys. 
                        // If a key is hit before the 2s have passed, the task gets cancelled.
                        if (!t.IsCanceled)
                            IsNumberAppendingActive = false;
                    },
                    _numberAppendingCancellationTokenSource.Token,
                    TaskContinuationOptions.OnlyOnRanToCompletion,
                    TaskScheduler.FromCurrentSynchronizationContext())
                .FireAndForget(ExceptionHandler);
        }

        private void StopNumberAppendingTimer()
        {
            _numberAppendingCancellationTokenSource?.Cancel();
        }

        private void SettingsData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of EingabeLayout recomputes the layout.
            if (e.PropertyName.Equals(nameof(SettingsData.EingabeLayout))) UpdateCurrentLayout();
        }

        private void UpdateCurrentLayout()
        {
            // Without settings the enum default is used, which shows only the standard input.
            CurrentLayout = (MengenEingabeLayout) (SettingsData?.EingabeLayout ?? default);
        }

        private void UpdateEingabeVisibilities()
        {
            // The default layout shows the standard input, Layout2 adds the extra number pad row
            // to it, and Layout3 shows only the vertical number pad. With IsMengenEingabeVisible
            // false, all three are hidden.
            IsDefaultMengenEingabeVisible = IsMengenEingabeVisible &&
                                            (CurrentLayout == default(MengenEingabeLayout) ||
                                             CurrentLayout == MengenEingabeLayout.Layout2);
            IsAdditionalMengeNumPadRowVisible = IsMengenEingabeVisible &&
                                                (CurrentLayout == MengenEingabeLayout.Layout2);
            IsMengenEingabeVerticalNumPadVisible = IsMengenEingabeVisible &&
                                                   (CurrentLayout == MengenEingabeLayout.Layout3);
        }

        private void ExecuteToggleMengenMode()
        {
            SoundPlayService.PlaySound(SoundPlaySound.Control);
            ToggleMengenMode();
        }

        private void ExecuteMinusCommand()
        {
            DecrementValue();
            // Any button other than a digit ends appending, so the next digit starts a new number.
            IsNumberAppendingActive = false;
        }

        private void ExecutePlusCommand()
        {
            IncrementValue();
            IsNumberAppendingActive = false;
        }

        private void ExecuteCleanCommand()
        {
            Clean();
            IsNumberAppendingActive = false;
        }

        private void InitializeMengenMode()
        {
            if (!LoadMengenModeFromStorage())
            {
                _currentMengenMode = MengenEingabeMode.Manual;
            }
        }

        private bool LoadMengenModeFromStorage()
        {
            if (_didLoadMengenModeFromStorage)
            {
                return false;
            }

            var currentProcessController = _navigationService.GetCurrentProcessController();
            // Without a process controller there is no meaningful storage key yet, so the flag
            // stays unset and a later call can retry.
            if (currentProcessController == null)
            {
                return false;
            }

            var localMode = _storage.LoadInt(MengenModeStorageKey, -1);
            // Stored values of 0 or below, including the missing-value -1, become mode 0.
            _currentMengenMode = (MengenEingabeMode)(localMode > 0 ? localMode : 0);
            _didLoadMengenModeFromStorage = true;
            return true;
        }


    }
}
