// Stand-in for Telerik's LabelFormatterBase<T>: turns an axis value into its label text.
namespace Telerik.XamarinForms.Chart
{
	public interface ILabelFormatter
	{
		string FormatValue(object value);
	}

	public abstract class LabelFormatterBase<T> : ILabelFormatter
	{
		public abstract string FormatTypedValue(T value);

		public string FormatValue(object value)
		{
			return value is T typedValue ? FormatTypedValue(typedValue) : value?.ToString();
		}
	}
}
