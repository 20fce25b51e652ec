/*
 * Switches a chart control from its not-found text to the chart once its view model reports items.
 * It listens to the view model's items-changed event and also re-checks whenever the view model
 * itself is replaced.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ViewExtensions;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultChart
    {
        public DefaultChart()
        {
            InitializeComponent();
            MainStack.SetToCompressedLayout();
            MainGrid.SetToCompressedLayout();
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            // Re-checks right away so a newly assigned view model that already holds items shows
            // its chart without waiting for a change event.
            OnItemsChangedAction();
        }

        protected override void SubscribeToViewModel(ChartViewModel viewModel)
        {
            base.SubscribeToViewModel(viewModel);
            viewModel.OnChartItemsChanged += OnItemsChangedAction;
        }

        protected override void UnsubscribeFromViewModel(ChartViewModel viewModel)
        {
            base.UnsubscribeFromViewModel(viewModel);
            // Detaches the same handler that was attached on subscribe, so a replaced view model
            // stops calling into this control.
            viewModel.OnChartItemsChanged -= OnItemsChangedAction;
        }

        private void OnItemsChangedAction()
        {
            var viewModel = ViewModel;

            // A null view model yields null here, and null > 0 is false. So with no view model or
            // zero items, nothing is changed.
            if (viewModel?.GetCount() > 0)
            {
                NumericalAxis.MajorStep = viewModel.NumericalAxisSteps;
                Chart.IsVisible = true;
                NotFoundText.IsVisible = false;
            }
        }
    }
}
