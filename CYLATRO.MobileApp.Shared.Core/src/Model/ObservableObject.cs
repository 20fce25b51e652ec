using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CYLATRO.MobileApp.Shared.Core.Model;

/// <summary>
///     Generische Implementierung des INotifyPropertyChanged-Interface.
/// </summary>
public class ObservableObject : INotifyPropertyChanged
{
    /// <summary>
    ///     Setzt ein Feldwert und feuert den PropertyChanged-Event, falls der Feldwert sich geändert hat.
    /// </summary>
    /// <typeparam name="T">Der Datentyp der Property.</typeparam>
    /// <param name="field">Das Feld welches geändert werden soll.</param>
    /// <param name="newValue">Der neue Wert.</param>
    /// <param name="propertyName"></param>
    /// <returns>True, falls sich der Wert geändert hat.</returns>
    protected bool Set<T>(ref T field, T? newValue = default, [CallerMemberName] string? propertyName = null)
    {
        // Uses the default equality for T, so reference types with no Equals override compare by
        // identity.
        if (EqualityComparer<T>.Default.Equals(field, newValue!))
        {
            return false;
        }

        field = newValue!;
        OnPropertyChanged(propertyName);

        return true;
    }

    protected bool Set<T>(ref T[]? field, T[]? newValue = null, [CallerMemberName] string? propertyName = null)
    {
        // Arrays are compared element by element, so assigning a new array with the same contents
        // raises no event.
        if ((field == null && newValue == null) || (field != null && newValue != null && field.SequenceEqual(newValue)))
        {
            return false;
        }

        field = newValue;
        OnPropertyChanged(propertyName);

        return true;
    }

    /// <summary>
    ///     Tritt immer dann auf, wenn sich der Wert einer Property ändert.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Wirft ein PropertyChanged-Event auf.
    /// </summary>
    /// <param name="propertyName">Liefert den Namen der Property, welche den PropertyChanged-Event ausgelöst hat.</param>
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
