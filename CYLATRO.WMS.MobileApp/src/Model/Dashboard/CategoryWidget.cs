using CYLATRO.WMS.MobileApp.Service;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

/// <summary>
///     Class for storing CategoryWidgets
/// </summary>
public class CategoryWidget : Widget
{
    private const string WidgetTypeKey = "WidgetType";
    private readonly WidgetType _defaultWidgetTypeValue;
    private WidgetType _widgetType;

    /// <summary>
    ///     Creates an instance of a CategoryWidget
    /// </summary>
    /// <param name="storage"></param>
    /// <param name="storageKey"></param>
    /// <param name="defaultColumnValue"></param>
    /// <param name="defaultRowValue"></param>
    /// <param name="defaultWidgetTypeValue"></param>
    public CategoryWidget(IStorage storage, string storageKey, int defaultColumnValue, int defaultRowValue, WidgetType defaultWidgetTypeValue)
        : base(storage, storageKey, defaultColumnValue, defaultRowValue)
    {
        _defaultWidgetTypeValue = defaultWidgetTypeValue;
    }

    /// <summary>
    ///     Type for the datasource of the CategoryWidget
    /// </summary>
    public WidgetType WidgetType
    {
        get => _widgetType;
        set
        {
            // Saved only when the value actually changed, under StorageKey plus "WidgetType".
            if (Set(ref _widgetType, value, WidgetTypeKey)) Storage.SaveInt($"{StorageKey}{WidgetTypeKey}", (int)value);
        }
    }
    /// <summary>
    ///     Loads the widget settings. If there are no settings before, the fallback will be returned
    /// </summary>
    public override void LoadFromStorage()
    {
        base.LoadFromStorage();

        // 0 is read as "never saved", so a WidgetType whose numeric value is 0 cannot be stored
        // and falls back to the default.
        var widgetType = Storage.LoadInt(StorageKey + WidgetTypeKey, 0);
        // Writes the field directly so loading neither raises change notification nor writes back
        // to storage.
        _widgetType = widgetType == 0 ? _defaultWidgetTypeValue : (WidgetType)widgetType;
    }
    /// <summary>
    ///     Returns the settings in a dicitionary 
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> GetStorageKeyValue()
    {
        var storageInfo = base.GetStorageKeyValue();
        // Add throws if the base dictionary already holds this key, so the suffixes must stay
        // distinct.
        storageInfo.Add($"{StorageKey}{WidgetTypeKey}", (int)WidgetType);
        return storageInfo;
    }
}
