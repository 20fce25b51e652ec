// Stand-in for Telerik's RadCartesianChart: holds a horizontal and a vertical axis and its series.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
	/// <summary>
	/// Draws nothing, unlike Telerik's chart, which plots series on these axes; axes here only get
	/// parent and binding context.
	/// </summary>
	public class RadCartesianChart : RadChartBase
	{
		public static readonly BindableProperty HorizontalAxisProperty =
			BindableProperty.Create(nameof(HorizontalAxis), typeof(AxisBase), typeof(RadCartesianChart),
				propertyChanged: (bindable, oldValue, newValue) => ((RadCartesianChart)bindable).AdoptPart((AxisBase)newValue));

		public static readonly BindableProperty VerticalAxisProperty =
			BindableProperty.Create(nameof(VerticalAxis), typeof(AxisBase), typeof(RadCartesianChart),
				propertyChanged: (bindable, oldValue, newValue) => ((RadCartesianChart)bindable).AdoptPart((AxisBase)newValue));

		public AxisBase HorizontalAxis
		{
			get => (AxisBase)GetValue(HorizontalAxisProperty);
			set => SetValue(HorizontalAxisProperty, value);
		}

		public AxisBase VerticalAxis
		{
			get => (AxisBase)GetValue(VerticalAxisProperty);
			set => SetValue(VerticalAxisProperty, value);
		}

		protected override IEnumerable<ChartElement> GetParts()
		{
			return base.GetParts().Concat(new ChartElement[] { HorizontalAxis, VerticalAxis }.Where(axis => axis != null));
		}
	}
}
