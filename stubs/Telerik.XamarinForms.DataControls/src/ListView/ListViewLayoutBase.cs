// Stand-in for Telerik's list view layouts: one row after another (linear) or SpanCount items per row (grid).
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls.ListView
{
	public abstract class ListViewLayoutBase : BindableObject
	{
	}

	public class ListViewLinearLayout : ListViewLayoutBase
	{
		public static readonly BindableProperty OrientationProperty =
			BindableProperty.Create(nameof(Orientation), typeof(Orientation), typeof(ListViewLinearLayout), Orientation.Vertical);

		public Orientation Orientation
		{
			get => (Orientation)GetValue(OrientationProperty);
			set => SetValue(OrientationProperty, value);
		}
	}

	public class ListViewGridLayout : ListViewLayoutBase
	{
		public static readonly BindableProperty SpanCountProperty =
			BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(ListViewGridLayout), 1);

		public int SpanCount
		{
			get => (int)GetValue(SpanCountProperty);
			set => SetValue(SpanCountProperty, value);
		}
	}
}
