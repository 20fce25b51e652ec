using CYLATRO.WMS.MobileApp.Service;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

/// <summary>
///     Class, which is used for storing DateTimeWidgets
/// </summary>
public class DateTimeWidget : Widget
{
    private const string ListVisibilityKey = "ListVisibility";
    private const string IntervalKey = "Interval";
    private const string StepKey = "Step";
    private readonly int _defaultIntervalValue;
    private readonly TimeInterval _defaultStepValue;
    private bool _listVisibility;
    private int _interval;
    private TimeInterval _step;

    /// <summary>
    ///     Creates an instance of a DateTimeWidget
    /// </summary>
    /// <param name="storage"></param>
    /// <param name="storageKey"></param>
    /// <param name="defaultColumnValue"></param>
    /// <param name="defaultRowValue"></param>
    /// <param name="defaultIntervalValue"></param>
    /// <param name="defaultStepValue"></param>
    public DateTimeWidget(IStorage storage, string storageKey, int defaultColumnValue, int defaultRowValue, int defaultIntervalValue, TimeInterval defaultStepValue) 
        : base(storage, storageKey, defaultColumnValue, defaultRowValue)
    {
        _defaultIntervalValue = defaultIntervalValue;
        _defaultStepValue = defaultStepValue;
    }

    /// <summary>
    ///     Controlls the visibility of the DateTimeList
    /// </summary>
    public bool ListVisibility
    {
        get => _listVisibility;
        set
        {
            // Unlike Step, this is stored even when the value is unchanged.
            Set(ref _listVisibility, value, ListVisibilityKey);
            Storage.SaveBool(StorageKey + ListVisibilityKey, value);
        }
    }
    /// <summary>
    ///     Interval for DateTimeList
    /// </summary>
    public int Interval
    {
        get => _interval;
        set
        {
            Set(ref _interval, value, IntervalKey);
            // Stored on every assignment, including unchanged values.
            Storage.SaveInt(StorageKey + IntervalKey, value);
        }
    }
    /// <summary>
    ///     Step for DateTimeList
    /// </summary>
    public TimeInterval Step
    {
        get => _step;
        set
        {
            // Stored only on change, as its numeric enum value.
            if (Set(ref _step, value, StepKey)) Storage.SaveInt(StorageKey + StepKey, (int)value);
        }
    }

    public override void LoadFromStorage()
    {
        base.LoadFromStorage();

        // Loads fields directly so no change notification or save happens during loading.
        _listVisibility = Storage.LoadBool(StorageKey + ListVisibilityKey, false);
        // Interval has no such sentinel: a stored 0 is kept as 0.
        _interval = Storage.LoadInt(StorageKey + IntervalKey, _defaultIntervalValue);
        // 0 means "not saved" and falls back to the default, so a TimeInterval whose numeric value
        // is 0 always loads as the default.
        var tempstep = Storage.LoadInt(StorageKey + StepKey, 0);
        _step = tempstep == 0 ? _defaultStepValue : (TimeInterval)tempstep;
    }

    /// <summary>
    ///     Returns the settings in a dicitionary 
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> GetStorageKeyValue()
    {
        var storageInfo = base.GetStorageKeyValue();
        storageInfo.Add(StorageKey + ListVisibilityKey, ListVisibility);
        storageInfo.Add(StorageKey + IntervalKey, Interval);
        // Keys must not collide with the base keys, or Add throws.
        storageInfo.Add(StorageKey + StepKey, (int)Step);
        return storageInfo;
    }
}
