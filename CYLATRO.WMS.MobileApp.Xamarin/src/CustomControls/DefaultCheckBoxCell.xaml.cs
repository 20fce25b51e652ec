/*
 * A cell pairing a checkbox with text, detail and error labels, exposing its checked state and
 * automation id as bindable properties. Whenever either property or the binding context changes,
 * the values are pushed into CheckBoxView, and the Get*Label and GetContentView overrides hand the
 * elements defined in XAML to the base cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultCheckBoxCell
    {
        /// <summary>
        /// Defaults to unchecked, and binds two ways by default, so a plain binding in XAML needs
        /// no explicit mode.
        /// </summary>
        public static readonly BindableProperty CheckBoxOnProperty = BindableProperty.Create(
            nameof(CheckBoxOn), typeof(bool), typeof(DefaultCheckBoxCell), false, BindingMode.TwoWay);

        public static readonly BindableProperty CheckBoxAutomationIdProperty = BindableProperty.Create(
            nameof(CheckBoxAutomationId),
            typeof(string),
            typeof(DefaultCheckBoxCell),
            null,
            BindingMode.OneWay);

        public DefaultCheckBoxCell()
        {
            InitializeComponent();
        }

        public bool CheckBoxOn
        {
            get => (bool) GetValue(CheckBoxOnProperty);
            set => SetValue(CheckBoxOnProperty, value);
        }

        public string CheckBoxAutomationId
        {
            get => (string) GetValue(CheckBoxAutomationIdProperty);
            set => SetValue(CheckBoxAutomationIdProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Skipping a null context leaves the checkbox in whatever state it last had.
            if (BindingContext != null)
            {
                UpdateCheckBoxOn();
                UpdateCheckBoxAutomationId();
            }
        }

        /// <summary>
        /// These overrides let the base cell reach this cell's own XAML elements.
        /// </summary>
        protected override Label GetDetailLabel()
        {
            return CheckBoxCellDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return CheckBoxCellTextLabel;
        }

        protected override Label GetErrorLabel()
        {
            return CheckBoxCellErrorLabel;
        }

        protected override View GetContentView()
        {
            return CheckBoxCellContentView;
        }

        private void UpdateCheckBoxOn()
        {
            CheckBoxView.IsChecked = CheckBoxOn;
        }

        private void UpdateCheckBoxAutomationId()
        {
            // Only the first non-null id is applied; later changes to CheckBoxAutomationId leave
            // it as it is.
            if (CheckBoxView.AutomationId == null)
            {
                CheckBoxView.AutomationId = CheckBoxAutomationId;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The name is compared with PropertyName, so only changes to these two properties
            // reach the checkbox.
            if (propertyName == CheckBoxOnProperty.PropertyName)
                UpdateCheckBoxOn();
            else if (propertyName == CheckBoxAutomationIdProperty.PropertyName)
                UpdateCheckBoxAutomationId();
        }
    }
}
