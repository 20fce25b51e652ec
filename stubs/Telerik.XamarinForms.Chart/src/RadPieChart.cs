// Stand-in for Telerik's RadPieChart: holds its pie series.
namespace Telerik.XamarinForms.Chart
{
	public class RadPieChart : RadChartBase
	{
	}
}
