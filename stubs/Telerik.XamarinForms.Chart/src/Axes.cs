// Stand-in for Telerik's chart axes: the ranges, steps and label formats a chart's axes are given.
using System;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
	public enum AxisLabelFitMode
	{
		None,
		MultiLine,
		Rotate
	}

	public enum AxisPlotMode
	{
		BetweenTicks,
		OnTicks
	}

	public enum TimeInterval
	{
		Default,
		Hour,
		Day,
		Week,
		Month,
		Year
	}

	/// <summary>
	/// The settings are only stored here: nothing in these axis classes works out ticks or formats
	/// labels, as Telerik's axes do when the chart draws.
	/// </summary>
	public abstract class AxisBase : ChartElement
	{
		public static readonly BindableProperty LabelFitModeProperty =
			BindableProperty.Create(nameof(LabelFitMode), typeof(AxisLabelFitMode), typeof(AxisBase), AxisLabelFitMode.None);

		public static readonly BindableProperty LabelFormatProperty =
			BindableProperty.Create(nameof(LabelFormat), typeof(string), typeof(AxisBase));

		public AxisLabelFitMode LabelFitMode
		{
			get => (AxisLabelFitMode)GetValue(LabelFitModeProperty);
			set => SetValue(LabelFitModeProperty, value);
		}

		public string LabelFormat
		{
			get => (string)GetValue(LabelFormatProperty);
			set => SetValue(LabelFormatProperty, value);
		}
	}

	public class CategoricalAxis : AxisBase
	{
	}

	public class NumericalAxis : AxisBase
	{
		public static readonly BindableProperty MinimumProperty =
			BindableProperty.Create(nameof(Minimum), typeof(double), typeof(NumericalAxis), double.NaN);

		public static readonly BindableProperty MajorStepProperty =
			BindableProperty.Create(nameof(MajorStep), typeof(double), typeof(NumericalAxis), 0d);

		public double Minimum
		{
			get => (double)GetValue(MinimumProperty);
			set => SetValue(MinimumProperty, value);
		}

		public double MajorStep
		{
			get => (double)GetValue(MajorStepProperty);
			set => SetValue(MajorStepProperty, value);
		}
	}

	public class DateTimeContinuousAxis : AxisBase
	{
		public static readonly BindableProperty MinimumProperty =
			BindableProperty.Create(nameof(Minimum), typeof(DateTime), typeof(DateTimeContinuousAxis), DateTime.MinValue);

		public static readonly BindableProperty MaximumProperty =
			BindableProperty.Create(nameof(Maximum), typeof(DateTime), typeof(DateTimeContinuousAxis), DateTime.MaxValue);

		public static readonly BindableProperty MajorStepUnitProperty =
			BindableProperty.Create(nameof(MajorStepUnit), typeof(TimeInterval), typeof(DateTimeContinuousAxis), TimeInterval.Default);

		public static readonly BindableProperty PlotModeProperty =
			BindableProperty.Create(nameof(PlotMode), typeof(AxisPlotMode), typeof(DateTimeContinuousAxis), AxisPlotMode.BetweenTicks);

		public DateTime Minimum
		{
			get => (DateTime)GetValue(MinimumProperty);
			set => SetValue(MinimumProperty, value);
		}

		public DateTime Maximum
		{
			get => (DateTime)GetValue(MaximumProperty);
			set => SetValue(MaximumProperty, value);
		}

		public TimeInterval MajorStepUnit
		{
			get => (TimeInterval)GetValue(MajorStepUnitProperty);
			set => SetValue(MajorStepUnitProperty, value);
		}

		public AxisPlotMode PlotMode
		{
			get => (AxisPlotMode)GetValue(PlotModeProperty);
			set => SetValue(PlotModeProperty, value);
		}
	}
}
