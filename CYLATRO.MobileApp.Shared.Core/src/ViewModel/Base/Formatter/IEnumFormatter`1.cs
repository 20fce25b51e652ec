/*
 * Formats a value of T as a string. T is contravariant.
 */
namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter
{
    public interface IEnumFormatter<in T>
    {
        string FormatEnum(T value);
    }
}
