/*
 * Switches a dashboard chart from its not-found text to the chart once the bound ChartViewModel
 * reports items. The check runs when the view model is replaced and on each OnChartItemsChanged
 * event.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultChartTimeSince : ViewModelContentView < ChartViewModel >
    {
        public DefaultChartTimeSince()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates MainGrid.
            MainGrid.SetToCompressedLayout();
        }


        #region -- Overriden View Model EventHandler --

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();

            // Checks at once, so a new view model that already holds items shows them.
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

        #endregion

        #region -- Private helpers --
        private void OnItemsChangedAction()
        {
            // With no view model or zero items nothing changes, so an emptied list leaves the
            // chart shown.
            if (ViewModel != null && ViewModel.GetCount() > 0)
            {
                NumericalAxis.MajorStep = ViewModel.NumericalAxisSteps;
                Chart.IsVisible = true;
                NotFoundText.IsVisible = false;
            }
        }
        #endregion
    }
}
