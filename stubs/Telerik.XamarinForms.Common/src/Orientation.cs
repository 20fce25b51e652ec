// Stand-in for Telerik's Orientation: the direction a control lays out its items in.
namespace Telerik.XamarinForms.Common
{
	public enum Orientation
	{
		Vertical,
		Horizontal
	}
}
