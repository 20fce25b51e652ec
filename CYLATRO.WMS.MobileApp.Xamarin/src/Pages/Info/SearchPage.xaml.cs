/*
 * Switches the search page's grid between a one-row layout and a two-row layout whenever a
 * responsive layout update arrives, choosing by whether the device is a phone. The entry's current
 * row records which layout is in place.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SearchPage : ViewModelContentPage
	{
		public SearchPage()
		{
			InitializeComponent();
		}

		protected override void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
		{
			// Row 0 means the one-row layout is in place. Each branch runs only when the layout
			// doesn't match the device, so repeated calls never add or remove a row twice.
			var portrait = Grid.GetRow(SearchKeyWordEntry) == 0;
			if (portrait && info.IsPhone)
			{
				GridElement.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				GridElement.ColumnDefinitions.RemoveAt(1);
				SetCell(SearchKeyWordEntry, 0, 1);
				Grid.SetColumn(SubmitButton, 2);
				Grid.SetColumnSpan(SearchKeyWordEntry, 2);
				Grid.SetRowSpan(SubmitButton, 2);
			}
			else if (!portrait && !info.IsPhone)
			{
				// This undoes the phone branch. It drops the second row and reinserts an
				// auto-width column at index 1, so the entry returns to row 0 and the button spans
				// one row.
				GridElement.RowDefinitions.RemoveAt(1);
				GridElement.ColumnDefinitions.Insert(1, new ColumnDefinition { Width = GridLength.Auto });
				SetCell(SearchKeyWordEntry, 2, 0);
				Grid.SetColumn(SubmitButton, 3);
				Grid.SetColumnSpan(SearchKeyWordEntry, 1);
				Grid.SetRowSpan(SubmitButton, 1);
			}
			// This runs on every call, even when neither branch changed the grid.
			GridElement.ForceLayout();
		}

		private void SetCell(BindableObject bindableObject, int col, int row)
		{
			Grid.SetColumn(bindableObject, col);
			Grid.SetRow(bindableObject, row);
		}
	}
}
