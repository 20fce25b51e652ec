// Stand-in for Telerik's ExpandCollapseIndicatorLocation: where an expander header shows its arrow.
namespace Telerik.XamarinForms.Primitives
{
	public enum ExpandCollapseIndicatorLocation
	{
		Start,
		End
	}
}
