/*
 * Rearranges the return order selection page's grid between a wide layout and a phone layout, and
 * exposes a bindable width for the delivery date column. The layout override reads the search
 * entry's current row to tell which layout is in place. It restructures the grid only when that
 * layout doesn't match the device, so repeated calls change nothing.
 */
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Retoure;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ResponsiveLayoutInfo = CYLATRO.MobileApp.Shared.Xamarin.ResponsiveLayoutInfo;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Retoure
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectAuftragPage : ViewModelContentPage
    {
        /// <summary>
        /// Two-way bindable width, defaulting to Star; the layout code sets it to 0 on phones and
        /// back to Star otherwise.
        /// </summary>
        public static readonly BindableProperty LieferdatumGridWidthProperty = BindableProperty.Create(
            nameof(LieferdatumGridWidth), 
            typeof(GridLength), 
            typeof(SelectAuftragPage), 
            GridLength.Star,
            BindingMode.TwoWay
        );

        public SelectAuftragPage() => InitializeComponent();

        public GridLength LieferdatumGridWidth
        {
            get => (GridLength)GetValue(LieferdatumGridWidthProperty);
            set => SetValue(LieferdatumGridWidthProperty, value);
        }

        protected override void UpdateResponsiveLayout(ResponsiveLayoutInfo info)
        {
            // Row 0 means the wide layout is active: entry in column 2 and button in column 3 of
            // one row.
            bool searchKeyWordEntryUnderSearchTypePicker = Grid.GetRow(SearchKeyWordEntry) == 0;
            if (searchKeyWordEntryUnderSearchTypePicker && info.IsPhone)
            {
                GridElement.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Removing column 1 shifts the old column 3 down to 2, so the button moves to
                // column 2 and spans both rows, while the entry drops to row 1 across columns 0–1.
                GridElement.ColumnDefinitions.RemoveAt(1);
                SetSearchKeyWordCell(0, 1, 2);
                SetButtonCell(2, 2);
                GridElement.ForceLayout();
                LieferdatumGridWidth = 0;
            }
            else if (!searchKeyWordEntryUnderSearchTypePicker && !info.IsPhone)
            {
                // Reverses the phone change: removes the extra row and restores the Auto column at
                // index 1 before putting the cells back in columns 2 and 3.
                GridElement.RowDefinitions.RemoveAt(1);
                GridElement.ColumnDefinitions.Insert(1, new ColumnDefinition { Width = GridLength.Auto });
                SetSearchKeyWordCell(2, 0, 1);
                SetButtonCell(3, 1);
                GridElement.ForceLayout();
                LieferdatumGridWidth = GridLength.Star;
            }
        }

        private void SetSearchKeyWordCell(int col, int row, int columnSpan)
        {
            Grid.SetColumn(SearchKeyWordEntry, col);
            Grid.SetRow(SearchKeyWordEntry, row);
            Grid.SetColumnSpan(SearchKeyWordEntry, columnSpan);
        }

        private void SetButtonCell(int col, int rowSpan)
        {
            Grid.SetColumn(SubmitButton, col);
            Grid.SetRowSpan(SubmitButton, rowSpan);
        }
    }
}
