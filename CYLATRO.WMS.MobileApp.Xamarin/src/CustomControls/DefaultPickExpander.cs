/*
 * Adapts the Telerik expander for pick lists by putting its indicator at the header's bottom end
 * and a styled separator line under the header. The separator is created while the header is built
 * and shows only while the expander is collapsed.
 */
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class DefaultPickExpander : DefaultExpander
    {
        private BoxView _seperator;

        public DefaultPickExpander()
        {
            IndicatorPosition = ExpandCollapseIndicatorLocation.End;
            IndicatorVerticalPosition = LayoutOptions.End;
            IndicatorMargin = new Thickness(6, 14);
        }

        protected override View GetFullHeaderContent()
        {
            var header = base.GetFullHeaderContent();

            // Each header rebuild replaces this field, so visibility updates reach only the newest
            // separator.
            _seperator = new BoxView
            {
                Style = (Style)Application.Current.Resources["SeparatorStyle"]
            };

            var stackLayout = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 0 };
            stackLayout.Children.Add(header);
            stackLayout.Children.Add(_seperator);

            return stackLayout;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The null check skips expansion changes raised before the header, and so the
            // separator, has been built.
            if (propertyName == RadExpander.IsExpandedProperty.PropertyName && _seperator != null)
            {
                _seperator.IsVisible = !IsExpanded;
            }
        }
    }
}
