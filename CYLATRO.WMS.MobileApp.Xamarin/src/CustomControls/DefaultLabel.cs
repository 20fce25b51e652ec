/*
 * A label that switches its Style between two bindable styles according to IsEnabled. UpdateStyle
 * runs again whenever the binding context, either style property or IsEnabled changes. It does
 * nothing while there is no binding context or while the chosen style is null, so in those cases
 * the label keeps whatever Style it already had.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultLabel : Label
    {
        public static readonly BindableProperty EnabledStyleProperty =
            BindableProperty.Create(
                propertyName: $"{nameof(EnabledStyle)}",
                returnType: typeof(Style),
                declaringType: typeof(DefaultLabel));

        public Style EnabledStyle
        {
            get => (Style)GetValue(EnabledStyleProperty);
            set => SetValue(EnabledStyleProperty, value);
        }

        public static readonly BindableProperty DisabledStyleProperty =
           BindableProperty.Create(
               propertyName: $"{nameof(DisabledStyle)}",
               returnType: typeof(Style),
               declaringType: typeof(DefaultLabel));

        public Style DisabledStyle
        {
            get => (Style)GetValue(DisabledStyleProperty);
            set => SetValue(DisabledStyleProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            UpdateStyle();
        }

        private void UpdateStyle()
        {
            // Styles or IsEnabled set before a binding context exists are not applied then; they
            // take effect when OnBindingContextChanged runs.
            if (BindingContext == null)
                return;

            // Example: with IsEnabled false and DisabledStyle set, Style becomes DisabledStyle;
            // re-enabling swaps it back to EnabledStyle.
            Style newStyle = IsEnabled ? EnabledStyle : DisabledStyle;
            if (newStyle == null)
                return;

            Style = newStyle;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Each of these three properties feeds the style choice, so a change to any one of
            // them re-evaluates it.
            if (propertyName == EnabledStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == DisabledStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == nameof(IsEnabled))
            {
                UpdateStyle();
            }
        }
    }
}
