// Stand-in for Telerik's chart series: the items a chart plots and which of their properties give values, categories and legend titles.
using System.Collections;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
	public abstract class ChartSeries : ChartElement
	{
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

		public static readonly BindableProperty ShowLabelsProperty =
			BindableProperty.Create(nameof(ShowLabels), typeof(bool), typeof(ChartSeries), false);

		public IEnumerable ItemsSource
		{
			get => (IEnumerable)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}

		public bool ShowLabels
		{
			get => (bool)GetValue(ShowLabelsProperty);
			set => SetValue(ShowLabelsProperty, value);
		}

		/// <summary>Name of the item property that gives each point's value.</summary>
		public string ValueBinding { get; set; }
	}

	public abstract class CategoricalSeries : ChartSeries
	{
		/// <summary>Name of the item property that gives each point's category.</summary>
		public string CategoryBinding { get; set; }
	}

	public class BarSeries : CategoricalSeries
	{
	}

	public class AreaSeries : CategoricalSeries
	{
	}

	public class PieSeries : ChartSeries
	{
		public static readonly BindableProperty LabelFormatProperty =
			BindableProperty.Create(nameof(LabelFormat), typeof(string), typeof(PieSeries));

		public string LabelFormat
		{
			get => (string)GetValue(LabelFormatProperty);
			set => SetValue(LabelFormatProperty, value);
		}

		/// <summary>Name of the item property that gives each slice's legend title.</summary>
		public string LegendTitleBinding { get; set; }
	}
}
