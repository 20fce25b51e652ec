/*
 * A tappable bordered control shows an image and a label side by side and forwards taps to a
 * bindable command. Bindable properties hold the command, its parameter, the content layout and a
 * set of styles. Changes to them arrive through OnPropertyChanged, which routes each one to a
 * small Update method that restyles the border, image or label, swaps the image and label, or
 * toggles visibility. Once a non-null binding context is set, every Update step runs and the
 * enabled state is read from the command's CanExecute. After that, the control listens to the
 * command's CanExecuteChanged event, so IsEnabled, and through it the style and visibility, follow
 * the command.
 */
using System;
using System.Windows.Input;
using FFImageLoading.Forms;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultSvgButton : RadBorder
    {
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(DefaultSvgButton));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(DefaultSvgButton));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DefaultSvgButton));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(DefaultSvgButton));
        public static readonly BindableProperty ContentLayoutProperty = BindableProperty.Create(nameof(ContentLayout), typeof(Button.ButtonContentLayout), typeof(DefaultSvgButton));
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(DefaultSvgButton));
        public static readonly BindableProperty EnabledStyleProperty = BindableProperty.Create(nameof(EnabledStyle), typeof(Style), typeof(DefaultSvgButton));
        public static readonly BindableProperty ActiveStyleProperty = BindableProperty.Create(nameof(ActiveStyle), typeof(Style), typeof(DefaultSvgButton));
        public static readonly BindableProperty DisabledStyleProperty = BindableProperty.Create(nameof(DisabledStyle), typeof(Style), typeof(DefaultSvgButton));
        public static readonly BindableProperty ImageStyleProperty = BindableProperty.Create(nameof(ImageStyle), typeof(Style), typeof(DefaultSvgButton));
        public static readonly BindableProperty LabelStyleProperty = BindableProperty.Create(nameof(LabelStyle), typeof(Style), typeof(DefaultSvgButton));
        public static readonly BindableProperty IsHiddenWhenDisabledProperty = BindableProperty.Create(nameof(IsHiddenWhenDisabled), typeof(bool), typeof(DefaultButton), false);

        /// <summary>
        /// The command whose CanExecuteChanged event this control is attached to, kept so the
        /// handler can be detached when Command is replaced.
        /// </summary>
        private ICommand _subscribedCommand;

        public ImageSource ImageSource
        {
            get => (ImageSource) GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand) GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public Button.ButtonContentLayout ContentLayout
        {
            get => (Button.ButtonContentLayout) GetValue(ContentLayoutProperty);
            set => SetValue(ContentLayoutProperty, value);
        }

        public bool IsActive
        {
            get => (bool) GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public Style EnabledStyle
        {
            get => (Style) GetValue(EnabledStyleProperty);
            set => SetValue(EnabledStyleProperty, value);
        }

        public Style ActiveStyle
        {
            get => (Style) GetValue(ActiveStyleProperty);
            set => SetValue(ActiveStyleProperty, value);
        }

        public Style DisabledStyle
        {
            get => (Style) GetValue(DisabledStyleProperty);
            set => SetValue(DisabledStyleProperty, value);
        }

        public Style ImageStyle
        {
            get => (Style) GetValue(ImageStyleProperty);
            set => SetValue(ImageStyleProperty, value);
        }

        public Style LabelStyle
        {
            get => (Style) GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }

        public bool IsHiddenWhenDisabled
        {
            get => (bool) GetValue(IsHiddenWhenDisabledProperty);
            set => SetValue(IsHiddenWhenDisabledProperty, value);
        }

        /// <summary>
        /// InitializeComponent runs first so the named image, label and inner layout exist. The tap
        /// recognizer sits on the whole control, so a tap on the image, the label or the padding
        /// all reach OnTapped.
        /// </summary>
        public DefaultSvgButton()
        {
            InitializeComponent();

            var onTapGestureRecognizer = new TapGestureRecognizer();
            onTapGestureRecognizer.Tapped += OnTapped;
            GestureRecognizers.Add(onTapGestureRecognizer);
        }

        /// <summary>
        /// Nothing is updated while the binding context is null. A missing command leaves the
        /// control disabled, and the IsEnabled branch of OnPropertyChanged then picks DisabledStyle
        /// and hides the control if IsHiddenWhenDisabled is set.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext != null)
            {
                UpdateContentLayout();
                UpdateStyle();
                UpdateImageStyle();
                UpdateLabelStyle();
                UpdateVisibility();

                if (Command != null)
                {
                    IsEnabled = Command.CanExecute(CommandParameter);
                    SubscribeToCommand();
                }
                else
                    IsEnabled = false;
            }
        }

        /// <summary>
        /// CanExecute is checked again at tap time, so a command that currently refuses is not run
        /// even if IsEnabled has not caught up yet.
        /// </summary>
        protected virtual void OnTapped(object sender, EventArgs e)
        {
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }

        /// <summary>
        /// The handler is detached from the previous command before it is attached to the new one.
        /// A replaced command then no longer toggles this control, and a repeated call does not add
        /// a second handler. A null Command leaves the control detached.
        /// </summary>
        private void SubscribeToCommand()
        {
            if (_subscribedCommand != null)
                _subscribedCommand.CanExecuteChanged -= CommandOnCanExecuteChanged;

            _subscribedCommand = Command;

            if (_subscribedCommand != null)
                _subscribedCommand.CanExecuteChanged += CommandOnCanExecuteChanged;
        }

        /// <summary>
        /// Each signal from the subscribed command recomputes IsEnabled from the current Command
        /// and CommandParameter.
        /// </summary>
        private void CommandOnCanExecuteChanged(object sender, EventArgs e)
        {
            IsEnabled = Command.CanExecute(CommandParameter);
        }

        /// <summary>
        /// The inner layout holds the image and the label as two children, and the image's index
        /// tells which side it is on. Only Left and Right are acted on; Top and Bottom leave the
        /// order unchanged.
        /// </summary>
        private void UpdateContentLayout()
        {
            if (BindingContext == null || ContentLayout == null)
                return;

            InnerLayout.Spacing = ContentLayout.Spacing;

            var position = InnerLayout.Children.IndexOf(CachedImage);

            // Example: with the image at index 0 and Position Right, the first child moves to the
            // end, so the label comes first and the image second. If the image is already on the
            // requested side nothing moves, so repeated calls do not flip the order back and
            // forth.
            if ((position == 0 && ContentLayout.Position == Button.ButtonContentLayout.ImagePosition.Right) ||
                (position == 1 && ContentLayout.Position == Button.ButtonContentLayout.ImagePosition.Left))
            {
                var firstChild = InnerLayout.Children[0];
                InnerLayout.Children.RemoveAt(0);
                InnerLayout.Children.Add(firstChild);
            }
        }

        /// <summary>
        /// The border style depends on two flags. Enabled and active gives ActiveStyle, enabled and
        /// not active gives EnabledStyle, and disabled gives DisabledStyle whatever IsActive is. A
        /// null choice keeps the current Style rather than clearing it.
        /// </summary>
        private void UpdateStyle()
        {
            if (BindingContext == null)
                return;

            var enabledOrActiveStyle = IsActive ? ActiveStyle : EnabledStyle;
            var style = IsEnabled ? enabledOrActiveStyle : DisabledStyle;

            if (style == null)
                return;

            try
            {
                Style = style;
            }
            catch (ArgumentException)
            {
                // happens when using a style in the ResourceDictionary whilst XAML hotreload is enabled
                // See: https://developercommunity.visualstudio.com/content/problem/63203/xaml-file-is-reloadedrestarted-when-either-a-xaml.html
            }
        }

        private void UpdateImageStyle()
        {
            // The style is copied as is, so a null ImageStyle clears the image's style.
            CachedImage.Style = ImageStyle;
        }

        private void UpdateLabelStyle()
        {
            // The style is copied as is, so a null LabelStyle clears the label's style.
            Label.Style = LabelStyle;
        }

        /// <summary>
        /// When IsHiddenWhenDisabled is false this returns early without touching IsVisible, so a
        /// control hidden earlier stays hidden after the flag is turned off.
        /// </summary>
        private void UpdateVisibility()
        {
            if (!IsHiddenWhenDisabled)
                return;

            IsVisible = IsEnabled;
        }

        /// <summary>
        /// Widens the control to at least its height. For example, height 40 with width 30 gives a
        /// WidthRequest of 40, while a width already at or above the height is left alone. This
        /// runs only on Height changes.
        /// </summary>
        private void UpdateWidth()
        {
            if (Width < Height)
                WidthRequest = Height;
        }

        /// <summary>
        /// Exceptions from the base call are swallowed, so the dispatch to the Update methods below
        /// still runs. Each property name routes to its own Update method, and all four
        /// style-choosing properties go through UpdateStyle.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            try
            {
                base.OnPropertyChanged(propertyName);
            }
            catch (Exception)
            {
                // happens when using a style in the ResourceDictionary whilst XAML hotreload is enabled
                // See: https://developercommunity.visualstudio.com/content/problem/63203/xaml-file-is-reloadedrestarted-when-either-a-xaml.html
            }

            if (propertyName == ContentLayoutProperty.PropertyName)
                UpdateContentLayout();

            // This only resubscribes and does not recompute IsEnabled. A new command's CanExecute
            // state takes effect at its next CanExecuteChanged or at the next binding-context
            // change.
            if (propertyName == CommandProperty.PropertyName)
                SubscribeToCommand();

            if (propertyName == IsActiveProperty.PropertyName)
                UpdateStyle();

            if (propertyName == EnabledStyleProperty.PropertyName)
                UpdateStyle();

            if (propertyName == ActiveStyleProperty.PropertyName)
                UpdateStyle();

            if (propertyName == DisabledStyleProperty.PropertyName)
                UpdateStyle();

            if (propertyName == ImageStyleProperty.PropertyName)
                UpdateImageStyle();

            if (propertyName == LabelStyleProperty.PropertyName)
                UpdateLabelStyle();
            
            if (propertyName == IsHiddenWhenDisabledProperty.PropertyName)
                UpdateVisibility();

            // Whether IsEnabled changes through the command or is set directly, the style is
            // chosen again and hide-when-disabled is applied again.
            if (propertyName == IsEnabledProperty.PropertyName)
            {
                UpdateStyle();
                UpdateVisibility();
            }

            if (propertyName == HeightProperty.PropertyName)
                UpdateWidth();
        }
    }
}
