/*
 * Loads more items as the user scrolls. When ViewModel is set, the control hooks the Scrolled
 * event of the scroll view that the derived class returns from GetScrollView. On each scroll it
 * takes the last child of the stack layout from GetListView, and if that child's bottom edge is
 * visible it runs the view model's append command. The hook is made only when ViewModel changes,
 * so GetScrollView must already return the scroll view by then.
 */
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// Shows the items of a service request list view model in a stack layout inside a scroll
    /// view, for short lists inside scrolling pages; scrolling to the end asks the view model to
    /// append more items.
    /// </summary>
    public abstract class ServiceRequestStackLayoutListView : ContentView
    {
        /// <summary>
        /// A change of view model re-checks which scroll view is observed. This is the only place
        /// where the Scrolled handler is attached or moved.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
            nameof(ViewModel),
            typeof(ServiceRequestListViewModel),
            typeof(ServiceRequestStackLayoutListView),
            propertyChanged: (bindable, oldValue, newValue) => ((ServiceRequestStackLayoutListView)bindable).ObserveScrollView());

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate),
            typeof(DataTemplate),
            typeof(ServiceRequestStackLayoutListView));

        /// <summary>
        /// The scroll view whose Scrolled event is handled now. It is kept so the handler can be
        /// detached when GetScrollView returns a different one.
        /// </summary>
        private ScrollView _observedScrollView;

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

        public abstract ScrollView GetScrollView();

        public abstract StackLayout GetListView();

        private void ObserveScrollView()
        {
            var scrollView = GetScrollView();
            // For the same scroll view as before this returns early, so the handler is never
            // attached twice.
            if (ReferenceEquals(scrollView, _observedScrollView))
            {
                return;
            }

            // Detaches from the previous scroll view so its scrolling no longer triggers appends.
            if (_observedScrollView != null)
            {
                _observedScrollView.Scrolled -= ScrollViewOnScrolled;
            }

            _observedScrollView = scrollView;

            if (_observedScrollView != null)
            {
                _observedScrollView.Scrolled += ScrollViewOnScrolled;
            }
        }

        private void ScrollViewOnScrolled(object sender, ScrolledEventArgs e)
        {
            var scrollView = _observedScrollView;
            if (ViewModel == null || scrollView == null)
            {
                return;
            }

            // The end is reached when the last item's bottom edge is in view.
            var lastItem = GetListView()?.Children.LastOrDefault();
            // Example: ScrollY 400 and a scroll view 600 high put the visible bottom at 1000. A
            // last item at Y 900 that is 80 high ends at 980, so the append command runs. Every
            // further Scrolled event while the end is in view makes the same check.
            if (lastItem != null && e.ScrollY + scrollView.Height >= lastItem.Y + lastItem.Height)
            {
                ViewModel.AppendCommand.ExecuteIfCan(null);
            }
        }
    }
}
