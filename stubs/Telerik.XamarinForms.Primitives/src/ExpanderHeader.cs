// Stand-in for Telerik's ExpanderHeader: the always visible part of a RadExpander; tapping it expands or collapses.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
	public class ExpanderHeader : ContentView
	{
	}
}
