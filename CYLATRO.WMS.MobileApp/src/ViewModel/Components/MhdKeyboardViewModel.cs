/*
 * Drives an on-screen keyboard for entering an Mhd date as day, month and year components, ordered
 * and zero-padded after the short date pattern of the current culture. Day digits are typed one at
 * a time, while month and year arrive as whole values from button lists built at construction.
 * Each input rebuilds Result and moves to the next component, and after the last one the OK
 * command is triggered; OK hands Result to OnInput and is only executable while Result is a valid
 * date. Reset seeds the components from a given date or the current date and restarts at the first
 * component.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using BaseViewModel = CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModel;
using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class MhdKeyboardViewModel : BaseViewModel
    {
        private MhdKeyboardComponent _currentComponent;
        private int _dayComponent;
        private string _dayComponentText;
        /// <summary>
        /// When true, the next day digit replaces the day instead of being appended as its second
        /// digit.
        /// </summary>
        private bool _doResetComponentOnNextInput;
        private int _monthComponent;
        private string _monthComponentText;
        private DateTime? _result;
        private int _yearComponent;
        private string _yearComponentText;

        public MhdKeyboardViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
            _currentComponent = MhdKeyboardComponent.Day;

            CancelButtonText = LocalizationProvider.Localize("MhdKeyboard_Cancel_Button_Title");
            OkButtonText = LocalizationProvider.Localize("MhdKeyboard_OK_Button_Title");

            // Must run before AllComponents is filled and before the month texts are built, since
            // these use the indices and MonthLength it computes.
            SetDateIndex();
            // Holds the components in culture order, so AllComponents[0] is entered first, for
            // example Month for a month-first pattern.
            AllComponents = new MhdKeyboardComponent[3];
            AllComponents[DayComponentIndex] = MhdKeyboardComponent.Day;
            AllComponents[MonthComponentIndex] = MhdKeyboardComponent.Month;
            AllComponents[YearComponentIndex] = MhdKeyboardComponent.Year;

            MonthButtonParameters = new List<int>();
            MonthButtonTexts = new List<string>();

            YearButtonParameters = new List<int>();
            YearButtonTexts = new List<string>();

            UpdateAvailableMonths();
            UpdateAvailableYears();

            OkCommand = CreateCommand(() =>
            {
                OnInput?.Invoke(_result);
            }, () =>
            {
                return Result.HasValue;
            }, nameof(OkCommand));

            CancelCommand = CreateCommand(() =>
            {
                OnCancel?.Invoke();
            }, nameof(CancelCommand));

            NumberCommand = CreateCommand(HandleNumberInput, nameof(NumberCommand));

            ComponentCommand = CreateCommand(o => HandleComponentInput((MhdKeyboardComponent) o), nameof(ComponentCommand));
        }

        public List<int> MonthButtonParameters { get; }
        public List<string> MonthButtonTexts { get; }

        public List<int> YearButtonParameters { get; }
        public List<string> YearButtonTexts { get; }

        public string CancelButtonText { get; }
        public string OkButtonText { get; }

        public RelayCommand OkCommand { get; }
        public RelayCommand CancelCommand { get; }
        public RelayCommand NumberCommand { get; }
        public RelayCommand ComponentCommand { get; }

        private DateTime? Result
        {
            get => _result;
            set
            {
                Set(ref _result, value);
                OkCommand.OnCanExecuteChanged();
            }
        }

        private int DayLength { get; set; }
        private int MonthLength { get; set; }
        private int YearLength { get; set; }
        private MhdKeyboardComponent[] AllComponents { get; }

        private MhdKeyboardComponent CurrentComponent
        {
            get => _currentComponent;
            set
            {
                if (Set(ref _currentComponent, value))
                {
                    OnPropertyChanged(nameof(IsDayCurrentComponent));
                    OnPropertyChanged(nameof(IsMonthCurrentComponent));
                    OnPropertyChanged(nameof(IsYearCurrentComponent));
                }
            }
        }

        public bool IsDayCurrentComponent => CurrentComponent == MhdKeyboardComponent.Day;
        public bool IsMonthCurrentComponent => CurrentComponent == MhdKeyboardComponent.Month;
        public bool IsYearCurrentComponent => CurrentComponent == MhdKeyboardComponent.Year;

        public string DayComponentText
        {
            get => _dayComponentText;
            set => Set(ref _dayComponentText, value);
        }

        public string MonthComponentText
        {
            get => _monthComponentText;
            set => Set(ref _monthComponentText, value);
        }

        public string YearComponentText
        {
            get => _yearComponentText;
            set => Set(ref _yearComponentText, value);
        }

        public int DayComponentIndex { get; private set; }
        public int MonthComponentIndex { get; private set; }
        public int YearComponentIndex { get; private set; }

        public event Action OnCancel;
        public event Action<DateTime?> OnInput;

        public void Reset(DateTime? dateTime)
        {
            // Input restarts at the first component, and the first day digit will replace the old
            // day.
            CurrentComponent = AllComponents[0];
            _doResetComponentOnNextInput = true;

            // Null or DateTime.MinValue fall back to the current date, so the components always
            // start from a valid date.
            var localDateTime = dateTime != null && dateTime > DateTime.MinValue
                ? dateTime.Value
                : CurrentDateProvider.Now;

            Result = localDateTime;

            _dayComponent = localDateTime.Day;
            _monthComponent = localDateTime.Month;
            _yearComponent = localDateTime.Year;

            DayComponentText = GetDayText(_dayComponent);
            MonthComponentText = GetMonthText(_monthComponent);
            YearComponentText = GetYearText(_yearComponent);
        }

        private void HandleComponentInput(MhdKeyboardComponent component)
        {
            CurrentComponent = component;
            _doResetComponentOnNextInput = true;
        }

        private void HandleNumberInput(object input)
        {
            // Buttons may pass an int or a digit string; anything else is ignored.
            var inputValue = input as int?;
            if (inputValue == null && input is string strInput && int.TryParse(strInput, out var parsedValue))
                inputValue = parsedValue;

            if (inputValue.HasValue)
                switch (CurrentComponent)
                {
                    case MhdKeyboardComponent.Day:
                        HandleDayInput(inputValue);
                        break;
                    case MhdKeyboardComponent.Month:
                        HandleMonthInput(inputValue);
                        break;
                    case MhdKeyboardComponent.Year:
                        HandleYearInput(inputValue);
                        break;
                }
        }

        /// <summary>
        ///     Sets the next component of the date input or executes <see cref="OkCommand" /> if current component
        ///     is already the last one.
        /// </summary>
        /// <param name="currentIndex">Index of the current component.</param>
        private void SetNextComponent(int currentIndex)
        {
            if (currentIndex + 1 < AllComponents.Length)
                CurrentComponent = AllComponents[currentIndex + 1];
            else
                OkCommand.ExecuteIfCan(null, true);
        }

        private void HandleDayInput(int? input)
        {
            if (input.HasValue)
            {
                // A first digit from 0 to 3 waits for a second one: 2 then 5 gives 25 and moves
                // on. 3 then 5 gives 35, which fails in UpdateResult, clears Result and still
                // moves on.
                var isSecondDigit = !_doResetComponentOnNextInput;
                if (_doResetComponentOnNextInput)
                {
                    _doResetComponentOnNextInput = false;
                    _dayComponent = input.Value;
                }
                else
                {
                    _dayComponent = (_dayComponent * 10) + input.Value;
                }

                DayComponentText = GetDayText(_dayComponent);
                UpdateResult();

                // an input above '3' can only be interpreted to jump to the next component.
                // '4 - 9' are only valid as first digit, so '40' for example is not a valid day.
                if (_dayComponent > 3 || isSecondDigit)
                    SetNextComponent(DayComponentIndex);
            }
        }

        private void HandleMonthInput(int? input)
        {
            if (input.HasValue)
            {
                // Months arrive as whole values from MonthButtonParameters (1 to 12), so the value
                // is taken as is and the keyboard advances at once.
                _monthComponent = input.Value;
                MonthComponentText = GetMonthText(_monthComponent);
                UpdateResult();
                SetNextComponent(MonthComponentIndex);
            }
        }

        private void HandleYearInput(int? input)
        {
            if (input.HasValue)
            {
                _yearComponent = input.Value;
                // Shown in full unless the culture pattern uses two year letters.
                YearComponentText = GetYearText(_yearComponent, false);
                UpdateResult();
                SetNextComponent(YearComponentIndex);
            }
        }

        private void UpdateResult()
        {
            try
            {
                // The DateTime constructor throws for impossible combinations such as day 31 in
                // month 4. Result then becomes null, which disables OK.
                Result = new DateTime(_yearComponent, _monthComponent, _dayComponent);
            }
            catch (Exception)
            {
                Result = null;
            }
        }

        private void UpdateAvailableMonths()
        {
            MonthButtonParameters.Clear();
            MonthButtonTexts.Clear();

            for (var i = 1; i <= 12; i++)
            {
                MonthButtonParameters.Add(i);
                MonthButtonTexts.Add(GetMonthText(i));
            }
        }

        private void UpdateAvailableYears()
        {
            // Year buttons span 14 years, from four years before the current year to nine after
            // it, because maxYear itself is excluded.
            var currentYear = CurrentDateProvider.Now.Year;
            var minYear = currentYear - 4;
            var maxYear = currentYear + 10;

            YearButtonParameters.Clear();
            YearButtonTexts.Clear();

            for (var i = minYear; i < maxYear; i++)
            {
                YearButtonParameters.Add(i);
                YearButtonTexts.Add(GetYearText(i, true));
            }
        }

        private string GetDayText(int day)
        {
            // A one-letter day pattern shows 7 as "7"; otherwise it is shown as "07".
            if (DayLength == 1) return day.ToString("0");

            return day.ToString("00");
        }

        private string GetMonthText(int month)
        {
            if (MonthLength == 1) return month.ToString("0");

            return month.ToString("00");
        }

        private string GetYearText(int year, bool twoDigts = false)
        {
            var result = year.ToString();

            // Cut to the last two digits when asked for or when the pattern has two year letters,
            // but only for years with at least four digits; shorter years are returned unchanged.
            if ((!twoDigts && YearLength != 2) || result.Length < 4) return result;

            return result.Substring(result.Length - 2);
        }

        private void SetDateIndex()
        {
            // sets ordering of the date input components based on the current culture

            var dateFormat = LocalizationProvider.CultureInfo?.DateTimeFormat.ShortDatePattern;

            // Each length is the span from the first to the last pattern letter. For example,
            // "dd.MM.yyyy" gives day at 0–1 (length 2), month at 3–4 (2) and year at 6–9 (4), in
            // the order day, month, year. Without a culture, the fallback positions give the same
            // layout.
            var dayIndex = dateFormat?.IndexOf('d') ?? 0;
            var lastDayIndex = dateFormat?.LastIndexOf('d') ?? 1;
            DayLength = lastDayIndex - dayIndex + 1;

            var monthIndex = dateFormat?.IndexOf('M') ?? 2;
            var lastMonthIndex = dateFormat?.LastIndexOf('M') ?? 3;
            MonthLength = lastMonthIndex - monthIndex + 1;

            var yearIndex = dateFormat?.IndexOf('y') ?? 4;
            var lastYearIndex = dateFormat?.LastIndexOf('y') ?? 7;
            YearLength = lastYearIndex - yearIndex + 1;

            // day has lowest index -> it is first
            if (dayIndex < monthIndex && dayIndex < yearIndex)
            {
                DayComponentIndex = 0;
                // month index smaller than year index -> month second
                if (monthIndex < yearIndex)
                {
                    MonthComponentIndex = 1;
                    YearComponentIndex = 2;
                }
                // year index smaller than month index -> year second
                else
                {
                    MonthComponentIndex = 2;
                    YearComponentIndex = 1;
                }
            }
            // month has lowest index -> it is first
            else if (monthIndex < dayIndex && monthIndex < yearIndex)
            {
                MonthComponentIndex = 0;
                // day index smaller than year index -> day second
                if (dayIndex < yearIndex)
                {
                    DayComponentIndex = 1;
                    YearComponentIndex = 2;
                }
                // year index smaller than day index -> year second
                else
                {
                    DayComponentIndex = 2;
                    YearComponentIndex = 1;
                }
            }
            // year has lowest index -> it is first
            else if (yearIndex < dayIndex && yearIndex < monthIndex)
            {
                YearComponentIndex = 0;
                if (dayIndex < yearIndex)
                {
                    DayComponentIndex = 1;
                    MonthComponentIndex = 2;
                }
                else
                {
                    DayComponentIndex = 2;
                    MonthComponentIndex = 1;
                }
            }
        }
    }
}
