/*
 * Extends a Span so its Style switches between EnabledStyle and DisabledStyle according to
 * IsEnabled. Any change to those three properties or to the binding context re-runs the same
 * choice. Nothing is applied while the binding context is null.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultSpan : Span
    {
        /// <summary>
        /// Defaults to true, so EnabledStyle applies unless IsEnabled is set otherwise.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty =
            BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(DefaultSpan), true);

        public static readonly BindableProperty EnabledStyleProperty =
            BindableProperty.Create(nameof(EnabledStyle), typeof(Style), typeof(DefaultSpan));

        public static readonly BindableProperty DisabledStyleProperty =
            BindableProperty.Create(nameof(DisabledStyle), typeof(Style), typeof(DefaultSpan));

        public bool IsEnabled
        {
            get => (bool) GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        public Style EnabledStyle
        {
            get => (Style) GetValue(EnabledStyleProperty);
            set => SetValue(EnabledStyleProperty, value);
        }

        public Style DisabledStyle
        {
            get => (Style) GetValue(DisabledStyleProperty);
            set => SetValue(DisabledStyleProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            UpdateStyle();
        }

        private void UpdateStyle()
        {
            // Skipped until a binding context exists. Properties set earlier take effect when
            // OnBindingContextChanged runs.
            if (BindingContext == null)
            {
                return;
            }

            var style = IsEnabled ? EnabledStyle : DisabledStyle;
            // A missing style for the current state keeps whatever Style the span already has. For
            // example, with IsEnabled false and no DisabledStyle, a previously applied
            // EnabledStyle stays.
            if (style == null)
            {
                return;
            }

            Style = style;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // All three properties feed the same style choice, so each branch re-runs UpdateStyle.
            if (propertyName == EnabledStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == DisabledStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == IsEnabledProperty.PropertyName)
            {
                UpdateStyle();
            }
        }
    }
}
