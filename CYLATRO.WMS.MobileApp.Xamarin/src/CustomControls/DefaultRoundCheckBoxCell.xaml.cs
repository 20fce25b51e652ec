using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// A <see cref="DefaultRoundCheckBoxCell"/> is a <see cref="DefaultTextCell"/> that has a check box.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultRoundCheckBoxCell : DefaultTextCell
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultRoundCheckBoxCell"/> class.
        /// </summary>
        public DefaultRoundCheckBoxCell()
        {
            // The overrides below return named elements that InitializeComponent assigns; before
            // it runs they are null.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets a value indicating whether check box is on.
        /// </summary>
        public bool CheckBoxOn
        {
            get => (bool) GetValue(CheckBoxOnProperty);
            // The property defaults to false, so the cast has a value to unbox before anything is
            // set.
            set => SetValue(CheckBoxOnProperty, value);
        }

        /// <summary>
        /// Property to indicates if check box is on.
        /// </summary>
        public static readonly BindableProperty CheckBoxOnProperty =
            BindableProperty.Create("CheckBoxOn", typeof(bool), typeof(DefaultCheckBoxCell), default(bool),
                BindingMode.TwoWay);

        /// <inheritdoc />
        protected override Label GetDetailLabel()
        {
            return CheckBoxCellDetailLabel;
        }

        /// <inheritdoc />
        protected override Label GetTextLabel()
        {
            return CheckBoxCellTextLabel;
        }

        /// <inheritdoc />
        protected override Label GetErrorLabel()
        {
            return CheckBoxCellErrorLabel;
        }

        /// <inheritdoc />
        protected override View GetContentView()
        {
            return CheckBoxCellContentView;
        }
    }
}
