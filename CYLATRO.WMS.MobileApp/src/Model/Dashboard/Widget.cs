using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard;

/// <summary>
///     Basis model of a widget. This model is used to store the user data of the widget.
/// </summary>
public class Widget : ObservableObject
{
    private const string VisibilityKey = "Visibility";
    private const string ColumnKey = "Column";
    private const string ColumnSpanKey = "ColumnSpan";
    private const string RowKey = "Row";
    private const string RowSpanKey = "RowSpan";
    private readonly int _defaultColumnValue;
    private readonly int _defaultRowValue;
    private bool _visibility;
    private int _column;
    private int _columnSpan;
    private int _row;
    private int _rowSpan;

    /// <summary>
    ///     Creates an instance of a widget model.
    /// </summary>
    /// <param name="storage">Storage where settings should be stored</param>
    /// <param name="storageKey">Key of the widget settings</param>
    /// <param name="defaultColumnValue">Default column value</param>
    /// <param name="defaultRowValue">Default Row value</param>
    public Widget(IStorage storage, string storageKey, int defaultColumnValue, int defaultRowValue)
    {
        // Storage is not null-checked; every setter dereferences it.
        Storage = storage;
        StorageKey = storageKey;
        _defaultColumnValue = defaultColumnValue;
        _defaultRowValue = defaultRowValue;
    }
    /// <summary>
    ///     Key for stored settings
    /// </summary>
    public string StorageKey { get; }
    /// <summary>
    ///     Stores the widget visibility
    /// </summary>
    public bool Visibility
    {
        get => _visibility;
        set
        {
            // Stored on every assignment even when unchanged; the other layout setters store only
            // on change.
            Set(ref _visibility, value, VisibilityKey);
            Storage.SaveBool($"{StorageKey}{VisibilityKey}", value);
        }
    }
    /// <summary>
    ///     Stores the widget column
    /// </summary>
    public int Column
    {
        get => _column;
        set
        {
            // Key example: storage key "Sales" gives "SalesColumn".
            if (Set(ref _column, value, ColumnKey)) Storage.SaveInt($"{StorageKey}{ColumnKey}", value);
        }
    }
    /// <summary>
    ///     Stores the widget column span
    /// </summary>
    public int ColumnSpan
    {
        get => _columnSpan;
        set
        {
            if (Set(ref _columnSpan, value, ColumnSpanKey)) Storage.SaveInt($"{StorageKey}{ColumnSpanKey}", value);
        }
    }
    /// <summary>
    ///     Stores the widget row
    /// </summary>
    public int Row
    {
        get => _row;
        set
        {
            if (Set(ref _row, value, RowKey)) Storage.SaveInt($"{StorageKey}{RowKey}", value);
        }
    }
    /// <summary>
    ///     Stores the widget row span
    /// </summary>
    public int RowSpan
    {
        get => _rowSpan;
        set
        {
            if (Set(ref _rowSpan, value, RowSpanKey)) Storage.SaveInt($"{StorageKey}{RowSpanKey}", value);
        }
    }
    /// <summary>
    ///     Storage where the settings are stored
    /// </summary>
    protected IStorage Storage { get; }
    /// <summary>
    ///     Loads the widget settings from storage. If there are no settings before, the fallback will be returned
    /// </summary>
    public virtual void LoadFromStorage()
    {
        // Without a saved entry a widget is visible, one column and one row wide, at its default
        // position.
        _visibility = Storage.LoadBool(StorageKey + VisibilityKey, true);
        _column = Storage.LoadInt(StorageKey + ColumnKey, _defaultColumnValue);
        _columnSpan = Storage.LoadInt(StorageKey + ColumnSpanKey, 1);
        _row = Storage.LoadInt(StorageKey + RowKey, _defaultRowValue);
        _rowSpan = Storage.LoadInt(StorageKey + RowSpanKey, 1);
    }

    /// <summary>
    ///     Returns the settings in a dicitionary 
    /// </summary>
    /// <returns>Dicitionary with all Settings</returns>
    public virtual Dictionary<string, object> GetStorageKeyValue()
    {
        // Keys match those used by the setters and by LoadFromStorage, so this dictionary mirrors
        // what is persisted.
        return new Dictionary<string, object>
        {
            {$"{StorageKey}{VisibilityKey}", Visibility },
            {$"{StorageKey}{ColumnKey}", Column },
            {$"{StorageKey}{ColumnSpanKey}", ColumnSpan },
            {$"{StorageKey}{RowKey}", Row },
            {$"{StorageKey}{RowSpanKey}", RowSpan }
        };
    }

    /// <summary>
    /// Identity is the storage key alone; position and size are ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is Widget widget && StorageKey == widget.StorageKey;
    }

    public override int GetHashCode()
    {
        // Matches Equals: a null key hashes to 0.
        return StorageKey == null ? 0 : StorageKey.GetHashCode();
    }
}
