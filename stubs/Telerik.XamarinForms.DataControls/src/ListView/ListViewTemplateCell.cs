// Stand-in for Telerik's ListViewTemplateCell: the cell a RadListView item template creates; its View shows the item.
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls.ListView
{
	public class ListViewTemplateCell : ViewCell
	{
	}
}
