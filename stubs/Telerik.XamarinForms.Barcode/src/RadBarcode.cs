// Stand-in for Telerik's RadBarcode: holds the value and symbology of the code it stands for and shows the value as text (no code image is drawn).
using Xamarin.Forms;

namespace Telerik.XamarinForms.Barcode
{
	public enum SizingMode
	{
		Manual,
		Snap,
		Stretch
	}

	public abstract class SymbologyBase : BindableObject
	{
		public static readonly BindableProperty SizingModeProperty =
			BindableProperty.Create(nameof(SizingMode), typeof(SizingMode), typeof(SymbologyBase), SizingMode.Snap);

		public SizingMode SizingMode
		{
			get => (SizingMode)GetValue(SizingModeProperty);
			set => SetValue(SizingModeProperty, value);
		}
	}

	public class QRCode : SymbologyBase
	{
	}

	public class RadBarcode : ContentView
	{
		public static readonly BindableProperty ValueProperty =
			BindableProperty.Create(nameof(Value), typeof(string), typeof(RadBarcode),
				propertyChanged: (bindable, oldValue, newValue) => ((RadBarcode)bindable)._label.Text = (string)newValue);

		/// <summary>
		/// The symbology is only stored in this stub, so it changes nothing that is shown.
		/// </summary>
		public static readonly BindableProperty SymbologyProperty =
			BindableProperty.Create(nameof(Symbology), typeof(SymbologyBase), typeof(RadBarcode));

		private readonly Label _label;

		public RadBarcode()
		{
			_label = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
			Content = _label;
		}

		public string Value
		{
			get => (string)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		public SymbologyBase Symbology
		{
			get => (SymbologyBase)GetValue(SymbologyProperty);
			set => SetValue(SymbologyProperty, value);
		}
	}
}
