// Stand-in for Telerik's ListViewItemStyle: the border a RadListView draws around an item (held, not drawn, here).
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls.ListView
{
	public enum BorderLocation
	{
		None,
		Left,
		Top,
		Right,
		Bottom,
		All
	}

	public class ListViewItemStyle : BindableObject
	{
		public static readonly BindableProperty BorderColorProperty =
			BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ListViewItemStyle), Color.Default);

		public static readonly BindableProperty BorderWidthProperty =
			BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(ListViewItemStyle), 0d);

		public static readonly BindableProperty BorderLocationProperty =
			BindableProperty.Create(nameof(BorderLocation), typeof(BorderLocation), typeof(ListViewItemStyle), BorderLocation.None);

		public Color BorderColor
		{
			get => (Color)GetValue(BorderColorProperty);
			set => SetValue(BorderColorProperty, value);
		}

		public double BorderWidth
		{
			get => (double)GetValue(BorderWidthProperty);
			set => SetValue(BorderWidthProperty, value);
		}

		public BorderLocation BorderLocation
		{
			get => (BorderLocation)GetValue(BorderLocationProperty);
			set => SetValue(BorderLocationProperty, value);
		}
	}
}
