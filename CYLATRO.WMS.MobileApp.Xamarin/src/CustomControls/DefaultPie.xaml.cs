/*
 * Shows either the chart or a not-found text, depending on whether the bound ChartViewModel
 * reports any items. Visibility is recomputed when the view model is replaced and each time it
 * raises OnChartItemsChanged; the handler is attached and detached in the matching subscribe
 * overrides.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.MobileApp.Shared;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultPie : ViewModelContentView<ChartViewModel>
    {

        public DefaultPie()
        {
            InitializeComponent();

            MainStack.SetToCompressedLayout();
            MainGrid.SetToCompressedLayout();
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            // Refresh right away, since the new view model may already hold items before any
            // change event fires.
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
            viewModel.OnChartItemsChanged -= OnItemsChangedAction;
        }

        private void OnItemsChangedAction()
        {
            // A null view model fails this match, so both visibilities keep their previous values.
            if (ViewModel is ChartViewModel chartViewModel)
            {
                var count = chartViewModel.GetCount();
                // For a non-negative count, exactly one of the two is shown: a count of 3 shows
                // the chart, and 0 shows only the text.
                Chart.IsVisible = count > 0;
                NotFoundText.IsVisible = count == 0;
            }
        }
    }
}
