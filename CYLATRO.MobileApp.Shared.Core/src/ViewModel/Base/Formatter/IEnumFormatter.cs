/*
 * Contract for producing display text for a value of T.
 */
namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Base.Formatter
{
	public interface IEnumFormatter<T>
	{
		string FormatEnum(T value);
	}
}
