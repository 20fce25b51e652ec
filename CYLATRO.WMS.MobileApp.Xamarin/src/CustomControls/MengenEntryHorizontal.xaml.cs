/*
 * A horizontal quantity-entry control built on MengenEntry that shows its calculator item only
 * when the bindable flag allows it, the view model is enabled and the control is wider than 142
 * units, and otherwise hides it. It also uses a white border background when enabled and the
 * EntryBorderColor resource when not. Visibility is recomputed on view model, IsEnabled, flag and
 * size changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MengenEntryHorizontal : MengenEntry
    {
        /// <summary>
        /// Defaults to true, so by default only the enabled state and width decide visibility.
        /// </summary>
        public static readonly BindableProperty CalculatorItemEnabledProperty =
            BindableProperty.Create(nameof(CalculatorItemEnabled), typeof(bool), typeof(MengenEntryHorizontal), true, BindingMode.OneWay);

        public MengenEntryHorizontal() : base()
        {
            InitializeComponent();
            SizeChanged += OnSizeChanged;
        }

        public bool CalculatorItemEnabled
        {
            get => (bool)GetValue(CalculatorItemEnabledProperty);
            set => SetValue(CalculatorItemEnabledProperty, value);
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the constructor's handler so disposal stops size-driven updates.
            SizeChanged -= OnSizeChanged;
            base.Dispose(disposing);
        }

        protected override void OnViewModelChanged()
        {
            base.OnViewModelChanged();
            SetCalculaterItemVisibility();
            SetEnabledStyle();
        }

        protected override void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.ViewModel_PropertyChanged(sender, e);

            if (e.PropertyName == nameof(ViewModel.IsEnabled))
            {
                SetCalculaterItemVisibility();
                SetEnabledStyle();
            }
        }

        private void OnSizeChanged(object sender, System.EventArgs e)
        {
            SetCalculaterItemVisibility();
        }

        private void SetCalculaterItemVisibility()
        {
            // A null view model counts as disabled. Before the first layout the width is -1, so
            // the item stays hidden until a size change.
            this.CalculatorItem.IsVisible = this.CalculatorItemEnabled && (this.ViewModel?.IsEnabled ?? false) && this.Width > 142;
        }

        private void SetEnabledStyle()
        {
            // Throws if EntryBorderColor is missing from the application resources.
            this.BorderView.BackgroundColor = (this.ViewModel?.IsEnabled ?? false) ? Color.White : (Color)Application.Current.Resources["EntryBorderColor"];
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == CalculatorItemEnabledProperty.PropertyName)
            {
                this.SetCalculaterItemVisibility();
            }
        }
    }
}
