/*
 * Builds the row template for a Telerik list view: each row is a padded stack holding one label
 * bound to the item's Title.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViewSettingsPage : ViewModelContentPage
	{
		private object LoadDataTemplate()
		{
			// The factory runs for each created cell, so every row gets its own controls.
			return new DataTemplate(() =>
			{
				var viewCell = new Telerik.XamarinForms.DataControls.ListView.ListViewTemplateCell();
				// Keeps any existing name scope on the cell and otherwise attaches a new one.
				NameScope.SetNameScope(viewCell, NameScope.GetNameScope(viewCell) ?? new NameScope());
				var horStackOuter = new StackLayout { Padding = new Thickness(5), Spacing = 0 };
				var label = new CustomControls.DefaultLabel();
				label.SetBinding(Label.TextProperty, new Binding("Title", BindingMode.Default, null, null, null));
				// A dynamic resource lets the label's style update when the resource changes at
				// runtime.
				label.SetDynamicResource(VisualElement.StyleProperty, "DefaultListItemDetailText");
				horStackOuter.Children.Add(label);
				viewCell.View = horStackOuter;
				return viewCell;
			});
		}
	}
}
