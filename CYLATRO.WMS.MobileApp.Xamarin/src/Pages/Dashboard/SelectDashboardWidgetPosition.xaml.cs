/*
 * Lets the user pick a rectangular range of dashboard grid cells for a widget by tapping. When the
 * binding context is set, one colored box per cell is added to the Positions grid, and every box
 * shares one tap recognizer. Taps write start and end coordinates into the view model, and the
 * rectangle between them is recolored by changing saturation. Whether a tap sets the start or the
 * end depends on whether the view model's confirmation command can execute.
 */
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Resources;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectDashboardWidgetPosition : ViewModelPopupPage
    {
        /// <summary>
        /// Every cell box shares this one recognizer, so the handler finds the tapped cell from the
        /// sender's grid position.
        /// </summary>
        public TapGestureRecognizer PlaceholderTap { get; }

        public SelectDashboardWidgetPosition()
        {
            InitializeComponent();

            PlaceholderTap = new TapGestureRecognizer();
            PlaceholderTap.Tapped += OnPlaceholderTapped;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Cells are built only here, so each new view model rebuilds the grid.
            AddPositions();
        }

        private void AddPositions()
        {
            var dashboard = BindingContext as SelectDashboardWidgetPositionViewModel;

            if (dashboard == null)
            {
                return;
            }

            // Clearing first keeps a rebuild from stacking new boxes over the old ones.
            Positions.Children.Clear();

            for (var x = 0; x <= dashboard.MaxColumn; x++)
            {
                for (var y = 0; y <= dashboard.MaxRow; y++)
                {
                    // Columns run in the outer loop, so this is the very last iteration, and the
                    // bottom-right cell gets no box.
                    if (x == dashboard.MaxColumn && y == dashboard.MaxRow)
                    {
                        // ReSharper disable once RedundantJumpStatement
                        return;
                    }
                    else
                    {
                        // Empty cells are light grey. A cell that holds a widget is darker grey,
                        // or green if it holds the selected widget.
                        var color = Color.FromHex("#E2E2E2");
                        var widget = dashboard.GetWidgetOnPosition(x, y);

                        if (widget != null)
                        {
                            color = Color.FromHex(widget.Equals(dashboard.SelectedDashboardWidget) ? "#A1CDA8" : "#C2C2C2");
                        }

                        var boxView = new BoxView
                        {
                            BackgroundColor = color,
                            GestureRecognizers =
                            {
                                PlaceholderTap
                            }
                        };

                        Positions.Children.Add(boxView, x, y);
                    }
                }
            }
        }

        private void OnPlaceholderTapped(object sender, EventArgs e)
        {
            if (sender is BoxView boxView &&
                BindingContext is SelectDashboardWidgetPositionViewModel dashboard)
            {
                // While confirmation is not yet possible, the tap sets the start cell and marks
                // only that box. Later taps move the end cell.
                if (!dashboard.ConfirmationCommand.CanExecute(null))
                {
                    dashboard.StartColumn = Grid.GetColumn(boxView);
                    dashboard.StartRow = Grid.GetRow(boxView);

                    boxView.BackgroundColor = boxView.BackgroundColor.WithSaturation(0.5);

                    return;
                }

                // Repaints the previous start-to-end rectangle with saturation -0.5 before the end
                // moves. The new rectangle then gets 0.5.
                SetColor(dashboard, -0.5);

                dashboard.EndColumn = Grid.GetColumn(boxView);
                dashboard.EndRow = Grid.GetRow(boxView);

                SetColor(dashboard, 0.5);
            }
        }

        private void SetColor(SelectDashboardWidgetPositionViewModel dashboard, double saturation)
        {
            // Min and Max let the end lie above or left of the start. For example, start (3,1) and
            // end (1,2) cover columns 1 to 3 and rows 1 to 2.
            var startColumn = Math.Min(dashboard.StartColumn, dashboard.EndColumn);
            var endColumn = Math.Max(dashboard.StartColumn, dashboard.EndColumn);
            var startRow = Math.Min(dashboard.StartRow, dashboard.EndRow);
            var endRow = Math.Max(dashboard.StartRow, dashboard.EndRow);

            foreach (var element in Positions.Children)
            {
                var elementColumn = Grid.GetColumn(element);
                var elementRow = Grid.GetRow(element);

                if (elementColumn >= startColumn && elementColumn <= endColumn &&
                    elementRow >= startRow && elementRow <= endRow)
                {
                    // The start cell is skipped, so the highlight set on the first tap stays as it
                    // is.
                    if (elementColumn != dashboard.StartColumn || elementRow != dashboard.StartRow)
                    {
                        element.BackgroundColor = element.BackgroundColor.WithSaturation(saturation);
                    }
                }
            }
        }
    }
}
