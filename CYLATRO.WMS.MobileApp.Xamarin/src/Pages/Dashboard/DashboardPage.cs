/*
 * Builds a dashboard grid of chart tiles from a DashboardViewModel and reports taps on those tiles
 * back to the view model. The grid is rebuilt when the page appears after a new view model was set
 * up, and again whenever that view model raises RefreshView. Each rebuild clears the grid first.
 * AddWidget chooses a tile control from the widget's settings type and places it using the
 * settings' row, column and spans. All tiles share one tap recognizer, whose handler recovers the
 * tapped tile's view model from the sender and passes its settings to OnWidgetSelected.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ViewModelContentPage {
        /// <summary>
        /// SetupCoreViewModel sets this to false so the next OnAppearing rebuilds the grid, and
        /// AddWidgets sets it back to true.
        /// </summary>
        private bool _widgetsLoaded = false;

        public DashboardPage() {
            InitializeComponent();

            // This recognizer is created once and attached to every tile, so any tile tap reaches
            // OnWidgetTapped.
            OnWidgetTap = new TapGestureRecognizer();
            OnWidgetTap.Tapped += OnWidgetTapped;
        }

        public TapGestureRecognizer OnWidgetTap { get; }

        protected override void OnAppearing() {
            base.OnAppearing();

            // Only create the default widgets when they weren't loaded yet.
            if (!_widgetsLoaded) {
                // AddWidgets is posted to the main thread because it changes Context.Children.
                Device.BeginInvokeOnMainThread(AddWidgets);
            }
        }

        protected override void SetupCoreViewModel(BaseViewModel coreViewModel) {
            base.SetupCoreViewModel(coreViewModel);

            // Widgets are going to be refreshed
            _widgetsLoaded = false;
        }

        protected override void SubscribeToCoreViewModel(BaseViewModel coreViewModel) {
            base.SubscribeToCoreViewModel(coreViewModel);

            if (coreViewModel is DashboardViewModel viewModel) {
                // RefreshView rebuilds the grid when the view model asks for it, and
                // UnsubscribeFromCoreViewModel removes the same handler.
                viewModel.RefreshView += RefreshView;
            }
        }

        protected override void UnsubscribeFromCoreViewModel(BaseViewModel coreViewModel) {
            base.UnsubscribeFromCoreViewModel(coreViewModel);

            if (coreViewModel is DashboardViewModel viewModel) {
                viewModel.RefreshView -= RefreshView;
            }
        }

        private void RefreshView() {
            AddWidgets();
        }

        private void AddWidgets() {
            // Clearing first stops repeated rebuilds from stacking duplicate tiles.
            Context.Children.Clear();

            if (CoreViewModel is DashboardViewModel viewModel) {
                AddWidget(viewModel.Picklisten);
                AddWidget(viewModel.Pakete);
                AddWidget(viewModel.Auftrag);
                AddWidget(viewModel.Inventur);
                AddWidget(viewModel.Pickwagen);
                AddWidget(viewModel.Versandboxen);
            }

            // Set as loaded
            _widgetsLoaded = true;
        }

        private void AddWidget(ChartViewModel widgetListViewModel) {
            var model = widgetListViewModel.SettingsWidget;

            // A widget that is hidden or inactive gets no tile.
            if (model.Visibility && widgetListViewModel.Active) {
                ContentView view = null;

                if (model is CategoryWidget category) {
                    switch (category.WidgetType) {
                        case WidgetType.Pie:
                            view = new DefaultPie() { ViewModel = widgetListViewModel };
                            break;
                        case WidgetType.Bar:
                            view = new DefaultChart() { ViewModel = widgetListViewModel };
                            break;
                    }
                } else if (model is DateTimeWidget) {
                    // The as cast gives a null ViewModel when the widget's view model is not a
                    // DateTimeChartViewModel.
                    view = new DefaultChartTime() { 
                        ViewModel = widgetListViewModel as DateTimeChartViewModel
                    };
                } else {
                    // Any settings type that is neither a category nor a date-time widget falls
                    // through to this tile.
                    view = new DefaultChartTimeSince { ViewModel = widgetListViewModel };
                }

                // A category widget with a type other than Pie or Bar leaves view null and
                // adds no tile.
                if (view != null) {
                    view.GestureRecognizers.Add(OnWidgetTap);
                    // The right and bottom edges are exclusive, so Column 1 with ColumnSpan 2
                    // gives right edge 3 and fills columns 1 and 2.
                    Context.Children.Add(view, model.Column, (model.Column + model.ColumnSpan), model.Row, (model.Row + model.RowSpan));
                }
            }
        }

        private void OnWidgetTapped(object sender, EventArgs e) {
            if (CoreViewModel is DashboardViewModel viewModel) {
                ChartViewModel selectedWidgetViewModel = null;

                // Each tile type exposes its own ViewModel. A sender of any other type leaves the
                // selection null, so nothing is raised.
                if (sender is DefaultChartTime defaultChartTime) {
                    selectedWidgetViewModel = defaultChartTime.ViewModel;
                } else if (sender is DefaultChart defaultChart) {
                    selectedWidgetViewModel = defaultChart.ViewModel;
                } else if (sender is DefaultPie defaultPie) {
                    selectedWidgetViewModel = defaultPie.ViewModel;
                } else if (sender is DefaultChartTimeSince defaultChartTimeSince) {
                    selectedWidgetViewModel = defaultChartTimeSince.ViewModel;
                }

                if (selectedWidgetViewModel != null) {
                    viewModel.OnWidgetSelected?.Invoke(selectedWidgetViewModel.SettingsWidget);
                }
            }
        }
    }
}
