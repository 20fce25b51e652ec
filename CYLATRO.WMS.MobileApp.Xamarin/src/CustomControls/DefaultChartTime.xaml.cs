/*
 * A content view that configures a Telerik date-time chart from a DateTimeChartViewModel. It
 * redraws when the view model is replaced, and again each time the current view model raises
 * OnChartItemsChanged, through the base class's subscribe and unsubscribe hooks. One update method
 * sets the axis steps and range, then the visibility and row spans of the chart, placeholder text
 * and list.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using CYLATRO.WMS.MobileApp.Xamarin.Converters;
using System;
using System.Linq;
using Telerik.XamarinForms.Chart;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultChartTime : ViewModelContentView<DateTimeChartViewModel>
    {
        public DefaultChartTime()
        {
            InitializeComponent();
            MainGrid.SetToCompressedLayout();
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            // Refresh at once, since a newly assigned view model may already hold items before any
            // change event fires.
            OnItemsChangedAction();
        }

        protected override void SubscribeToViewModel(DateTimeChartViewModel viewModel)
        {
            base.SubscribeToViewModel(viewModel);

            viewModel.OnChartItemsChanged += OnItemsChangedAction;
        }

        protected override void UnsubscribeFromViewModel(DateTimeChartViewModel viewModel)
        {
            base.UnsubscribeFromViewModel(viewModel);

            viewModel.OnChartItemsChanged -= OnItemsChangedAction;
        }

        private void OnItemsChangedAction()
        {
            var viewModel = ViewModel;

            if (viewModel == null)
            {
                return;
            }

            // With no bar items, the axes and the chart and placeholder visibility keep their
            // previous state; only the list layout below is updated.
            if (viewModel.BarItems.Count > 0)
            {
                NumericalAxis.MajorStep = viewModel.NumericalAxisSteps;

                var converter = (DashBoardTimeIntervalToTelerikConverter)Application.Current.Resources["DashBoardTimeIntervalToTelerikConverter"];
                DateTimeAxis.MajorStepUnit = converter.ConvertDashboardTimeInterval(viewModel.SettingsWidget.Step);

                // Hourly steps end the axis at the provider's current time; any other step ends it
                // at the provider's Today value.
                DateTimeAxis.Maximum = viewModel.SettingsWidget.Step == Model.Dashboard.TimeInterval.Hour ? viewModel.CurrentDateProvider.Now : viewModel.CurrentDateProvider.Today;

                DateTime minValue = viewModel.BarItems.Min(i => i.Date);
                // Keeps Minimum from exceeding Maximum. For example, items dated only tomorrow
                // under a daily step give Minimum equal to today.
                DateTimeAxis.Minimum = minValue > DateTimeAxis.Maximum ? DateTimeAxis.Maximum : minValue;

                Chart.IsVisible = true;
                NotFoundText.IsVisible = false; 
            }

            var listVisibility = viewModel.SettingsWidget.ListVisibility;
            ListView.IsVisible = listVisibility;
            // When the list is hidden, the chart and the placeholder each span both rows to fill
            // the freed space.
            Grid.SetRowSpan(NotFoundText, listVisibility ? 1 : 2);
            Grid.SetRowSpan(Chart, listVisibility ? 1 : 2);
        }
    }
}
