// Stand-in for the common base of Telerik's chart parts (series, axes): an element that takes the chart's binding context.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
	public abstract class ChartElement : Element
	{
	}
}
