// Stand-in for Telerik's RadLegend: a view naming the chart whose legend it stands for.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
	public class RadLegend : View
	{
		public static readonly BindableProperty LegendProviderProperty =
			BindableProperty.Create(nameof(LegendProvider), typeof(RadChartBase), typeof(RadLegend));

		public RadChartBase LegendProvider
		{
			get => (RadChartBase)GetValue(LegendProviderProperty);
			set => SetValue(LegendProviderProperty, value);
		}
	}
}
