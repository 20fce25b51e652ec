using System.Collections;
using System.Globalization;

namespace CYLATRO.MobileApp.Shared.Core.Model;

/// <inheritdoc />
/// <summary>
///     Collection, welche das Hinzufügen mehrerer Items mit gleichem Wert erlaubt.
/// </summary>
public class MultiNameValueCollection : IEnumerable<Tuple<string, string>>
{
    /// <summary>
    /// Keeps insertion order and allows the same name more than once, so repeated keys survive as
    /// separate pairs.
    /// </summary>
    private readonly List<Tuple<string, string>> _list;

    /// <summary>
    ///     Initialisiert eine neue Instanz der <see cref="MultiNameValueCollection" />-Klasse.
    /// </summary>
    public MultiNameValueCollection() => _list = new List<Tuple<string, string>>();

    /// <summary>
    ///     Number of items in the collection.
    /// </summary>
    public int Count => _list.Count;

    /// <summary>
    ///     Gets the value for the specified key or null.
    /// </summary>
    /// <param name="key">The key of the value to get.</param>
    /// <returns>The value or null if no item with the specified key is present.</returns>
    public string this[string key] => _list.FirstOrDefault(t => t.Item1 == key)?.Item2;

    /// <summary>
    ///     Returns an array of values for the specified key.
    /// </summary>
    /// <param name="name">Name of the value.</param>
    /// <returns>Array of the values.</returns>
    public string[] GetValues(string name) => _list.Where(t => t.Item1 == name).Select(i => i.Item2).ToArray();

    /// <summary>
    ///     Fügt der Collection einen neuen Wert hinzu.
    /// </summary>
    /// <param name="name">Name</param>
    /// <param name="value">Wert</param>
    public void Add(string name, string value) => _list.Add(new Tuple<string, string>(name, value));

    /// <summary>
    ///     Fügt der Collection einen neuen Wert hinzu, wenn nicht leer.
    /// </summary>
    /// <param name="name">Name</param>
    /// <param name="value">Wert</param>
    public void AddIfNotEmpty(string name, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        Add(name, value);
    }

    /// <summary>
    ///     Fügt der Collection einen neuen Wert hinzu, wenn ungleich Null.
    /// </summary>
    /// <param name="name">Name</param>
    /// <param name="value">Wert</param>
    public void AddInt(string name, int? value)
    {
        // Null, zero and negative values are all skipped, so a real 0 is never added; a lifted
        // comparison with null is false.
        if (value > 0)
        {
            // Invariant culture keeps digits free of culture-specific formatting, e.g. 1234 stays
            // "1234".
            Add(name, value.Value.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    ///     Fügt einen boolean in der Form 1/0 zur Collection hinzu
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    public void AddBoolAsInt(string name, bool value)
    {
        var val = value ? 1 : 0;
        // Written as "1" or "0" rather than "True" or "False".
        Add(name, val.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    ///     Fügt einen boolean in der Form 1/0 zur Collection hinzu
    /// </summary>
    /// <param name="name"></param>
    /// <param name="value"></param>
    public void AddNullableBoolAsInt(string name, bool? value)
    {
        if (value == null)
        {
            return;
        }

        // Unlike AddBoolAsInt, a null value adds nothing instead of "0".
        AddBoolAsInt(name, value.Value);
    }

    /// <summary>
    ///     Fügt einen enum als Ganzzahlwert zur Collection hinzu
    /// </summary>
    /// <param name="name">Parametername</param>
    /// <param name="value">Wert des Parameters</param>
    public void AddEnumAsInt(string name, object value)
    {
        if (value == null)
        {
            return;
        }

        // Unboxing to int only works for enums whose underlying type is int; any other boxed type
        // throws InvalidCastException.
        var val = (int)value;
        Add(name, val.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    ///     Fügt eine Liste von Enums als Ganzzahlenwerten zur Collection hinzu
    /// </summary>
    /// <param name="name">Parametername</param>
    /// <param name="values">Werte des Parameters</param>
    public void AddEnumsAsInts(string name, IEnumerable values)
    {
        if (values == null)
        {
            return;
        }

        foreach (var i in values)
        {
            // Each element is added under the same name, so a list of three enums yields three
            // pairs with that name.
            AddEnumAsInt(name, i);
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();

    public IEnumerator<Tuple<string, string>> GetEnumerator() => _list.GetEnumerator();
}
