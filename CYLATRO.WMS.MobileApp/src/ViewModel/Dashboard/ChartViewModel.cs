/*
 * Abstract base for dashboard charts that ties a service request to a list of item view models.
 * The constructor hooks the request's success and failure events. Refresh starts a load only for a
 * visible, active widget. On success, AddViewModels rebuilds the items, OnChartItemsChanged
 * notifies listeners, and IsLoading returns to false. Subclasses supply the item list, the count
 * and the maximum value, and that maximum drives NumericalAxisSteps. Dispose unhooks the events,
 * and the date formatters for each TimeInterval are built lazily on first use.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

using System.Collections;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

public abstract class ChartViewModel : BaseViewModel
{
    private bool _isLoading;

    private DateTimeToDateFormatter? _dateTimeToDateFormatter;
    private DateTimeToMonthFormatter? _dateTimeToMonthFormatter;
    private DateTimeToHourFormatter? _dateTimeToHourFormatter;
    private DateTimeToYearFormatter? _dateTimeToYearFormatter;

    private string? _title;
    private string? _titleRessource;

    #region Constructors

    protected ChartViewModel(
        IBaseViewModelParams parameters,
        IServiceRequest serviceRequest,
        Widget settingsWidget
    )
    : base(parameters)
    {
        ServiceRequest = serviceRequest ?? throw new ArgumentNullException(nameof(serviceRequest));
        SettingsWidget = settingsWidget ?? throw new ArgumentNullException(nameof(settingsWidget));

        NotFoundText = LocalizationProvider.Localize("Dashboard_Category_NotFound");

        // These handlers are removed in Dispose. Until then the request holds a reference to this
        // view model through them.
        ServiceRequest.OnSucceeded += ServiceRequestOnSucceeded;
        ServiceRequest.OnThrewException += ServiceRequestOnThrewException;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Evaluated on every read, so it returns whatever list the subclass currently holds.
    /// </summary>
    public IList FilteredChartItems => GetFilteredChartItems();

    public string NotFoundText { get; protected set; }

    /// <summary>
    /// Invoked only after the items have been rebuilt from a successful request, never on failure.
    /// </summary>
    public Action? OnChartItemsChanged { get; set; }

    public Widget SettingsWidget { get; }

    public bool Active { get; set; }

    public string? Title
    {
        get => _title;
        set => Set(ref _title, value);
    }

    public string? TitleRessource
    {
        get
        {
            // An inactive chart reads the resource key with "_notAvailable" appended, e.g. "Key"
            // becomes "Key_notAvailable".
            if (!Active)
            {
                return _titleRessource + "_notAvailable";
            }

            return _titleRessource;
        }
        set
        {
            // Title is relocalized only when a new non-null key is set. It reads the key back
            // through the getter, so the value of Active at that moment decides which key is used.
            // Changing Active alone leaves Title as it was.
            if (_titleRessource != value)
            {
                _titleRessource = value;
                if (value != null)
                {
                    UpdateTitle();
                }
            }
        }
    }

    public bool IsLoading
    {
        get => _isLoading;
        protected set => Set(ref _isLoading, value);
    }

    public double NumericalAxisSteps
    {
        get
        {
            // Aims for a step of about a third of the maximum, in multiples of five times the
            // power of ten one below the magnitude of max, with 1 as the floor for that multiple.
            // For max 250, (int)Log10 is 2, so stepsLength is 50; 250/150 rounds to 2, giving a
            // step of 100. For max 7, stepsLength 0.5 is raised to 1, and 7/3 rounds to 2, giving
            // 2. For max 1, 1/3 rounds to 0, so the result is 0.
            var max = GetMax();

            const int minValue = 1;

            // A max below 1 returns 1 at once, which also keeps Log10 away from zero and negative
            // input.
            if (max < minValue)
            {
                return minValue;
            }

            var stepsLength = Math.Max(Math.Pow(10, (int)Math.Log10(max) - 1) * 5, minValue);

            return Math.Round(max / (stepsLength * 3), 0, MidpointRounding.AwayFromZero) * stepsLength;
        }
    }

    protected IServiceRequest ServiceRequest { get; }

    /// <summary>
    /// Each formatter is created on first access and then reused. The date and hour formatters also
    /// take the localization provider.
    /// </summary>
    protected DateTimeToDateFormatter DateTimeToDateFormatter =>
        _dateTimeToDateFormatter ??= new(LocalizationProvider, DateTimeFormatter);

    protected DateTimeToMonthFormatter DateTimeToMonthFormatter =>
        _dateTimeToMonthFormatter ??= new(DateTimeFormatter);

    protected DateTimeToHourFormatter DateTimeToHourFormatter =>
        _dateTimeToHourFormatter ??= new(LocalizationProvider, DateTimeFormatter);

    protected DateTimeToYearFormatter DateTimeToYearFormatter =>
        _dateTimeToYearFormatter ??= new(DateTimeFormatter);

    #endregion

    #region Methods
    protected abstract IList GetFilteredChartItems();

    public abstract int GetCount();

    public virtual void Refresh()
    {
        // A hidden or inactive widget triggers nothing, and IsLoading is left unchanged.
        if (SettingsWidget.Visibility && Active)
        {
            IsLoading = true;
            ServiceRequest.Refresh();
        }
    }

    public virtual void Cancel()
    {
        // IsLoading is cleared here directly instead of waiting for one of the request's events.
        IsLoading = false;
        ServiceRequest.Cancel();
    }

    protected override void Dispose(bool disposing)
    {
        if (ServiceRequest != null)
        {
            ServiceRequest.OnSucceeded -= ServiceRequestOnSucceeded;
            ServiceRequest.OnThrewException -= ServiceRequestOnThrewException;
        }

        base.Dispose(disposing);
    }

    protected IDateTimeToStringFormatter GetDateTimeToStringFormatter(TimeInterval step)
    {
        // Week and any unlisted interval fall back to the date formatter.
        return step switch
        {
            TimeInterval.Day => DateTimeToDateFormatter,
            TimeInterval.Month => DateTimeToMonthFormatter,
            TimeInterval.Hour => DateTimeToHourFormatter,
            TimeInterval.Year => DateTimeToYearFormatter,
            TimeInterval.Week => DateTimeToDateFormatter,
            _ => DateTimeToDateFormatter,
        };
    }

    protected virtual void ServiceRequestOnSucceeded()
    {
        // Items are rebuilt before listeners are told, so OnChartItemsChanged handlers see the new
        // list. IsLoading is cleared last.
        AddViewModels();
        OnChartItemsChanged?.Invoke();
        IsLoading = false;
    }

    protected virtual void ServiceRequestOnThrewException(Exception exception)
    {
        // This is an exact type check. A plain NotFoundException is not passed on, while its
        // subclasses and all other exceptions go to the handler. IsLoading is cleared in both
        // cases.
        if (exception.GetType() != typeof(NotFoundException))
        {
            ExceptionHandler.HandleException(exception);
        }

        IsLoading = false;
    }

    protected abstract void AddViewModels();

    protected abstract int GetMax();

    protected virtual void UpdateTitle()
    {
        Title = LocalizationProvider.Localize(TitleRessource);
    }

    #endregion
}
