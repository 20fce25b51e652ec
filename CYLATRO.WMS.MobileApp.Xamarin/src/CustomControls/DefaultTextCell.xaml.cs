/*
 * A list cell that shows a main text, an optional detail line and an optional error line, and can
 * run a command when its content is tapped. Each bindable property is pushed onto the XAML-defined
 * labels by a matching Update method. OnBindingContextChanged runs every Update method in one
 * pass, and OnPropertyChanged then routes single property changes to the one that matches. The
 * virtual Get methods are the only way the Update methods reach the labels and the content view,
 * so a subclass can redirect them to other controls. Text colours are picked to contrast with the
 * background colour.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    using System;
    using System.Windows.Input;
    using global::Xamarin.Forms;

    public partial class DefaultTextCell : ContextActionCell
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty TextLineBreakModeProperty =
            BindableProperty.Create(nameof(TextLineBreakMode), typeof(LineBreakMode), typeof(DefaultTextCell), LineBreakMode.WordWrap, BindingMode.OneWay);

        public static readonly BindableProperty TextAutomationIdProperty =
            BindableProperty.Create(nameof(TextAutomationId), typeof(string), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty DetailProperty =
            BindableProperty.Create(nameof(Detail), typeof(string), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty DetailLineBreakModeProperty =
            BindableProperty.Create(nameof(DetailLineBreakMode), typeof(LineBreakMode), typeof(DefaultTextCell), LineBreakMode.WordWrap, BindingMode.OneWay);

        public static readonly BindableProperty DetailAutomationIdProperty =
            BindableProperty.Create(nameof(DetailAutomationId), typeof(string), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty ErrorProperty =
            BindableProperty.Create(nameof(Error), typeof(string), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(DefaultTextCell), null, BindingMode.OneWay);

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(DefaultTextCell), default(Color), BindingMode.OneWay);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(DefaultTextCell), default(Color), BindingMode.OneWay);

        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(DefaultTextCell), true, BindingMode.OneWay);

        /// <summary>
        /// Shared tap recognizer, created once and kept. UpdateCommand attaches it to the content
        /// view only while Command is not null.
        /// </summary>
        private readonly TapGestureRecognizer _tapGestureRecognizer;
        /// <summary>
        /// Pan recognizer that is attached only on UWP, and only while the cell is showing.
        /// </summary>
        private readonly PanGestureRecognizer _panGestureRecognizer;

        public DefaultTextCell()
        {
            InitializeComponent();
            // At this point Command and CommandParameter still hold their null defaults.
            // UpdateCommand copies the current values onto the recognizer later.
            _tapGestureRecognizer = new TapGestureRecognizer { Command = Command, CommandParameter = CommandParameter };
            _panGestureRecognizer = new PanGestureRecognizer();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public LineBreakMode TextLineBreakMode
        {
            get => (LineBreakMode)GetValue(TextLineBreakModeProperty);
            set => SetValue(TextLineBreakModeProperty, value);
        }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// Uses the application resource "DetailTextColor" as the colour for light backgrounds, and
        /// white for dark ones. It is recomputed on every read and is applied only inside
        /// UpdateBackgroundColor.
        /// </summary>
        public Color DetailTextColor => TextColorDependentByBackgroundColor((Color)Application.Current.Resources["DetailTextColor"], BackgroundColor);

        public string TextAutomationId
        {
            get => (string)GetValue(TextAutomationIdProperty);
            set => SetValue(TextAutomationIdProperty, value);
        }

        public string DetailAutomationId
        {
            get => (string)GetValue(DetailAutomationIdProperty);
            set => SetValue(DetailAutomationIdProperty, value);
        }

        public string Detail
        {
            get => (string)GetValue(DetailProperty);
            set => SetValue(DetailProperty, value);
        }

        public LineBreakMode DetailLineBreakMode
        {
            get => (LineBreakMode)GetValue(DetailLineBreakModeProperty);
            set => SetValue(DetailLineBreakModeProperty, value);
        }

        public string Error
        {
            get => (string)GetValue(ErrorProperty);
            set => SetValue(ErrorProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// Returns the supplied dark colour when the background is bright (luminosity above 0.6) or
        /// mostly transparent (alpha below 0.5), and white otherwise. An opaque white background
        /// has luminosity 1, so it gets the dark colour. An opaque black one has luminosity 0 and
        /// alpha 1, so it gets white. An unset background has alpha below 0.5, so it gets the dark
        /// colour.
        /// </summary>
        protected static Color TextColorDependentByBackgroundColor(Color darkTextColor, Color backgroundColor)
        {
            return backgroundColor.Luminosity > 0.6 || backgroundColor.A < 0.5
                ? darkTextColor
                : Color.White;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // With no binding context there is nothing to display yet, so the labels keep their
            // current values.
            if (BindingContext == null)
            {
                return;
            }

            UpdateTextLabel();
            UpdateTextLineBreakMode();
            // UpdateBackgroundColor also recalculates the text and detail colours, because both
            // depend on the background.
            UpdateBackgroundColor();
            UpdateTextColor();
            UpdateTextAutomationId();
            UpdateDetailLabel();
            UpdateDetailLineBreakMode();
            UpdateDetailAutomationId();
            UpdateErrorLabel();
            // Runs last, so the tap recognizer takes whatever Command and CommandParameter the new
            // context supplied.
            UpdateCommand();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The count check means the pan recognizer is skipped when any recognizer, including
            // the tap recognizer, is already attached. It also prevents a second copy when the
            // cell appears again.
            if (GetContentView().GestureRecognizers.Count == 0 && Device.RuntimePlatform == "UWP")
            {
                GetContentView().GestureRecognizers.Add(_panGestureRecognizer);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs on every platform. When the pan recognizer was never added, nothing is removed.
            GetContentView().GestureRecognizers.Remove(_panGestureRecognizer);
        }

        protected virtual Label GetDetailLabel()
        {
            // DetailLabel, TextLabel, ErrorLabel and ContentView are the named elements created by
            // InitializeComponent.
            return DetailLabel;
        }

        protected virtual Label GetTextLabel()
        {
            return TextLabel;
        }

        protected virtual Label GetErrorLabel()
        {
            return ErrorLabel;
        }

        protected virtual View GetContentView()
        {
            return ContentView;
        }

        protected virtual void UpdateBackgroundColor()
        {
            // The cell's View takes the background colour. The colours of both labels are then
            // recalculated against it.
            View.BackgroundColor = BackgroundColor;
            UpdateTextColor();
            GetDetailLabel().TextColor = DetailTextColor;
        }

        protected virtual void UpdateTextColor()
        {
            // An unset TextColor falls back to the application resource "TextColor". The chosen
            // colour is still replaced by white on a dark background, so an explicit TextColor is
            // kept only on light or transparent backgrounds.
            var defaultTextColor = TextColor.IsDefault ? (Color)Application.Current.Resources["TextColor"] : TextColor;
            GetTextLabel().TextColor = TextColorDependentByBackgroundColor(defaultTextColor, BackgroundColor);
        }

        private void UpdateCommand()
        {
            // A disposed cell has no view left to update.
            if (IsDisposed)
            {
                return;
            }

            try
            {
                // The recognizer is updated in place, so a change to the parameter alone needs no
                // new recognizer.
                _tapGestureRecognizer.Command = Command;
                _tapGestureRecognizer.CommandParameter = CommandParameter;

                // Removing before adding keeps the recognizer attached at most once, however often
                // this runs. When Command becomes null, the remove leaves the content view
                // untappable.
                GetContentView().GestureRecognizers.Remove(_tapGestureRecognizer);

                if (Command != null)
                {
                    GetContentView().GestureRecognizers.Add(_tapGestureRecognizer);
                }
            }
            catch (ObjectDisposedException)
            {
                // ignore
            }
        }

        private void UpdateDetailLabel()
        {
            GetDetailLabel().Text = Detail;
            // The label is hidden for null, empty or whitespace-only detail text, such as " ", so
            // it takes no space in the cell.
            GetDetailLabel().IsVisible = !string.IsNullOrWhiteSpace(Detail);
        }

        private void UpdateTextLabel()
        {
            GetTextLabel().Text = Text;
            // The same visibility rule as the detail label: whitespace-only text hides the main
            // label.
            GetTextLabel().IsVisible = !string.IsNullOrWhiteSpace(Text);
        }

        private void UpdateTextLineBreakMode()
        {
            GetTextLabel().LineBreakMode = TextLineBreakMode;
        }

        private void UpdateErrorLabel()
        {
            GetErrorLabel().Text = Error;
            // The error line shows only when Error has visible content.
            GetErrorLabel().IsVisible = !string.IsNullOrWhiteSpace(Error);
        }

        private void UpdateTextAutomationId()
        {
            var textLabel = GetTextLabel();

            // Unlike the text and colour updates, this tolerates a subclass returning no label and
            // then does nothing.
            if (textLabel == null)
            {
                return;
            }

            // The automation id is set through the shared SetAutomationIdSafely extension, not
            // through the property directly.
            textLabel.SetAutomationIdSafely(TextAutomationId);
        }

        private void UpdateDetailAutomationId()
        {
            var detailLabel = GetDetailLabel();

            // A missing detail label is skipped here, as with the text label.
            if (detailLabel == null)
            {
                return;
            }

            detailLabel.SetAutomationIdSafely(DetailAutomationId);
        }

        private void UpdateDetailLineBreakMode()
        {
            GetDetailLabel().LineBreakMode = DetailLineBreakMode;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Property changes that arrive after disposal are dropped before they can reach the
            // disposed view.
            if (IsDisposed)
            {
                return;
            }

            try
            {
                base.OnPropertyChanged(propertyName);
            }
            catch (Exception)
            {
                // ignore
            }

            // Each property name is sent to its single Update method. Both Command and
            // CommandParameter end in UpdateCommand, because the recognizer needs both values.
            if (propertyName == TextProperty.PropertyName)
            {
                UpdateTextLabel();
            }
            else if (propertyName == TextLineBreakModeProperty.PropertyName)
            {
                UpdateTextLineBreakMode();
            }
            else if (propertyName == BackgroundColorProperty.PropertyName)
            {
                UpdateBackgroundColor();
            }
            else if (propertyName == TextColorProperty.PropertyName)
            {
                UpdateTextColor();
            }
            else if (propertyName == TextAutomationIdProperty.PropertyName)
            {
                UpdateTextAutomationId();
            }
            else if (propertyName == DetailAutomationIdProperty.PropertyName)
            {
                UpdateDetailAutomationId();
            }
            else if (propertyName == DetailProperty.PropertyName)
            {
                UpdateDetailLabel();
            }
            else if (propertyName == DetailLineBreakModeProperty.PropertyName)
            {
                UpdateDetailLineBreakMode();
            }
            else if (propertyName == ErrorProperty.PropertyName)
            {
                UpdateErrorLabel();
            }
            else if (propertyName == CommandProperty.PropertyName)
            {
                UpdateCommand();
            }
            else if (propertyName == CommandParameterProperty.PropertyName)
            {
                UpdateCommand();
            }
        }
    }
}
