/*
 * Connects a ServiceRequestListViewModel to a list view for incremental loading. Setting ViewModel
 * makes the control fetch its list view through the overridable GetListView and attach an
 * ItemAppearing handler to it. Each appearing item is compared with the last filtered item to
 * decide whether to ask for more. The default list view is built on first use and bound to this
 * control's own properties.
 */
using System.Collections;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Shows the items of a service request list view model in a list view and asks the view
    /// model to append more items when the last one appears. Without a list view of a derived
    /// view, a plain list view bound to the view model is shown.
    /// </summary>
    public class ServiceRequestListView : ContentView
    {
        /// <summary>
        /// The callback runs on every change of ViewModel, including a change to null. Until the
        /// first change, GetListView is not called, so no default list view exists and no item is
        /// observed.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            nameof(ViewModel),
            typeof(ServiceRequestListViewModel),
            typeof(ServiceRequestListView),
            propertyChanged: (bindable, oldValue, newValue) => ((ServiceRequestListView)bindable).ObserveListView());

        /// <summary>
        /// Reaches the default list view through a binding, so a later change of template also
        /// reaches the list.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(ServiceRequestListView));

        /// <summary>
        /// Created by the first GetListView call and reused afterwards.
        /// </summary>
        private ListView _defaultListView;
        /// <summary>
        /// The list view that currently carries the ItemAppearing handler, tracked so a new list
        /// view takes over the handler instead of both list views keeping it.
        /// </summary>
        private ListView _observedListView;

        public ServiceRequestListViewModel ViewModel
        {
            get => (ServiceRequestListViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public virtual ListView GetListView()
        {
            if (_defaultListView == null)
            {
                // Pull-to-refresh is wired below to the view model's refresh command and
                // refreshing state.
                _defaultListView = new ListView(ListViewCachingStrategy.RecycleElement) { HasUnevenRows = true, IsPullToRefreshEnabled = true };
                // Each binding uses this control as its source with ViewModel paths, so replacing
                // ViewModel rebinds the list without touching its BindingContext.
                _defaultListView.SetBinding(ItemsView<Cell>.ItemTemplateProperty, new Binding(nameof(ItemTemplate), source: this));
                _defaultListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding("ViewModel.FilteredItems", source: this));
                // TwoWay lets a selection in the list be written back to the view model.
                _defaultListView.SetBinding(ListView.SelectedItemProperty, new Binding("ViewModel.SelectedViewModelItem", BindingMode.TwoWay, source: this));
                _defaultListView.SetBinding(ListView.RefreshCommandProperty, new Binding("ViewModel.RefreshCommand", source: this));
                // OneWay: the view model's IsRefreshing drives the list, and the list never writes
                // its own state back.
                _defaultListView.SetBinding(ListView.IsRefreshingProperty, new Binding("ViewModel.IsRefreshing", BindingMode.OneWay, source: this));
                Content = _defaultListView;
            }

            return _defaultListView;
        }

        private void ObserveListView()
        {
            var listView = GetListView();
            // An override that returns the same list view each time is subscribed only once; a
            // different one takes over the handler from the old one.
            if (ReferenceEquals(listView, _observedListView))
            {
                return;
            }

            if (_observedListView != null)
            {
                _observedListView.ItemAppearing -= ListViewOnItemAppearing;
            }

            _observedListView = listView;

            // An override may return null, and then no list view is observed.
            if (_observedListView != null)
            {
                _observedListView.ItemAppearing += ListViewOnItemAppearing;
            }
        }

        private void ListViewOnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var viewModel = ViewModel;
            if (viewModel == null)
            {
                return;
            }

            // The last item coming into view asks for the next items.
            IList items = viewModel.GetFilteredItems();
            // Items are matched by Equals against the last filtered item. With 20 items, for
            // example, only item 20 appearing asks for more, and an empty or null list never does.
            if (items != null && items.Count > 0 && Equals(items[items.Count - 1], e.Item))
            {
                viewModel.AppendCommand.ExecuteIfCan(null);
            }
        }
    }
}
