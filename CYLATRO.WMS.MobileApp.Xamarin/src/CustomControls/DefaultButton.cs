/*
 * Implements a Xamarin.Forms button that switches its Style among enabled, disabled and active
 * styles, and that can hide itself while disabled. The bindable style and flag properties pass
 * through OnPropertyChanged, which reruns UpdateStyle or UpdateVisibility, or both, for the
 * property that changed. A binding context change reruns both methods. A click plays a click sound
 * through the bound BaseViewModel's sound service and reapplies the style. Dispose detaches the
 * click handler and sets a flag that stops further style updates and property-change forwarding.
 */
using System;

using Xamarin.Forms;

using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class DefaultButton : Button, IDisposable
    {
        public static readonly BindableProperty EnabledStyleProperty =
            BindableProperty.Create(nameof(EnabledStyle),
                                    typeof(Style),
                                    typeof(DefaultButton),
                                    null);

        public static readonly BindableProperty DisabledStyleProperty =
            BindableProperty.Create(nameof(DisabledStyle),
                                    typeof(Style),
                                    typeof(DefaultButton),
                                    null);

        public static readonly BindableProperty ActiveStyleProperty =
            BindableProperty.Create(nameof(ActiveStyle),
                                    typeof(Style),
                                    typeof(DefaultButton),
                                    null);

        public static readonly BindableProperty IsActiveProperty =
            BindableProperty.Create(nameof(IsActive),
                                    typeof(bool),
                                    typeof(DefaultButton),
                                    false);

        public static readonly BindableProperty IsHiddenWhenDisabledProperty =
            BindableProperty.Create(nameof(IsHiddenWhenDisabled),
                                    typeof(bool),
                                    typeof(DefaultButton),
                                    false);

        public DefaultButton()
        {
            // This handler is removed only in Dispose.
            Clicked += OnClicked;
        }

        public Style EnabledStyle
        {
            get => (Style)GetValue(EnabledStyleProperty);
            set => SetValue(EnabledStyleProperty, value);
        }

        public Style DisabledStyle
        {
            get => (Style)GetValue(DisabledStyleProperty);
            set => SetValue(DisabledStyleProperty, value);
        }

        public Style ActiveStyle
        {
            get => (Style)GetValue(ActiveStyleProperty);
            set => SetValue(ActiveStyleProperty, value);
        }

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public bool IsHiddenWhenDisabled
        {
            get => (bool)GetValue(IsHiddenWhenDisabledProperty);
            set => SetValue(IsHiddenWhenDisabledProperty, value);
        }

        /// <summary>
        /// Once this is true, OnPropertyChanged returns before calling the base method, so
        /// listeners stop seeing changes raised by this button.
        /// </summary>
        private bool IsDisposed { get; set; }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            UpdateStyle();
            UpdateVisibility();
        }

        private void OnClicked(object sender, EventArgs e)
        {
            // The sound plays and the style refreshes only when the BindingContext is a
            // BaseViewModel; any other context makes a click do nothing here.
            if (BindingContext is BaseViewModel model)
            {
                model.SoundPlayService.PlaySound(SoundPlaySound.Click);
                UpdateStyle();
            }
        }

        private void UpdateStyle()
        {
            // Without a binding context no style is applied, even if the style properties are set;
            // OnBindingContextChanged applies it once a context arrives.
            if (BindingContext == null || IsDisposed)
            {
                return;
            }

            // IsEnabled decides before IsActive does: IsActive true with IsEnabled false gives
            // DisabledStyle, while IsActive true with IsEnabled true gives ActiveStyle.
            var style = IsActive ? ActiveStyle : EnabledStyle;

            var style2 = IsEnabled ? style : DisabledStyle;

            // A null choice leaves the current Style in place rather than clearing it, so an unset
            // DisabledStyle keeps the last enabled look.
            if (style2 == null)
            {
                return;
            }

            try
            {
                // If assignment throws ArgumentException, the exception is swallowed and the
                // previous Style remains.
                Style = style2;
            }
            catch (ArgumentException)
            {
                // ignored
            }
        }

        private void UpdateVisibility()
        {
            // Turning the flag off returns early, so it does not restore IsVisible if an earlier
            // update had hidden the button.
            if (!IsHiddenWhenDisabled)
            {
                return;
            }

            IsVisible = IsEnabled;
        }

        public void Dispose()
        {
            Clicked -= OnClicked;
            IsDisposed = true;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            if (IsDisposed)
            {
                return;
            }

            base.OnPropertyChanged(propertyName);

            // The three style properties and IsActive only change the styling, while IsEnabled
            // changes both styling and visibility, because it selects DisabledStyle and drives
            // IsVisible.
            if (propertyName == EnabledStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == DisabledStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == ActiveStyleProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == IsActiveProperty.PropertyName)
            {
                UpdateStyle();
            }
            else if (propertyName == IsHiddenWhenDisabledProperty.PropertyName)
            {
                UpdateVisibility();
            }
            else if (propertyName == nameof(IsEnabled))
            {
                UpdateStyle();
                UpdateVisibility();
            }
        }
    }
}
