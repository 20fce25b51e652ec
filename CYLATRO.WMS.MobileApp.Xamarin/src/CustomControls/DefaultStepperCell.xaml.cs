/*
 * Defines a list cell that reuses the label, error and content handling of DefaultImageCell but
 * takes those elements from its own XAML layout. It adds bindable stepper settings: minimum,
 * maximum, current value, step count and an enabled flag. The base class reaches the layout
 * elements only through the Get overrides, so the named elements must exist in the markup.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultStepperCell : DefaultImageCell
    {
        /// <summary>
        /// Defaults to 1, the same as the starting StepperValue, so the default value sits at the
        /// minimum.
        /// </summary>
        public static readonly BindableProperty StepperMinimumProperty =
           BindableProperty.Create("StepperMinimum",
               typeof(int),
               typeof(DefaultStepperCell),
               1);
        public static readonly BindableProperty StepperMaximumProperty =
          BindableProperty.Create("StepperMaximum",
              typeof(int),
              typeof(DefaultStepperCell),
              -1);

        /// <summary>
        /// Starts at 1, the same as the default minimum. Two-way by default, so a step writes back
        /// to the bound setting.
        /// </summary>
        public static readonly BindableProperty StepperValueProperty =
         BindableProperty.Create("StepperValue",
             typeof(int),
             typeof(DefaultStepperCell),
             1,
             BindingMode.TwoWay);
        /// <summary>
        /// Uses the default binding mode, unlike StepperValue, so a change in the cell is not
        /// written back to a bound source.
        /// </summary>
        public static readonly BindableProperty EnabledProperty =
        BindableProperty.Create("Enabled",
            typeof(bool),
            typeof(DefaultStepperCell),
            true);

        public static readonly BindableProperty StepsProperty =
         BindableProperty.Create("Steps",
             typeof(int),
             typeof(DefaultStepperCell),
             1);
        public DefaultStepperCell()
        {
            // Creates the named XAML elements that the Get overrides return; until this runs,
            // those fields are null.
            InitializeComponent();
        }


        #region members
        /// <summary>
        /// Each wrapper reads and writes its bindable property, so values set here and values set
        /// by bindings share one store.
        /// </summary>
        public int StepperMinimum
        {
            get => (int)GetValue(StepperMinimumProperty);
            set => SetValue(StepperMinimumProperty, value);
        }
        public int StepperMaximum
        {
            get => (int)GetValue(StepperMaximumProperty);
            set => SetValue(StepperMaximumProperty, value);
        }

        /// <summary>
        /// Because the property is two-way, a value set here also reaches a bound source.
        /// </summary>
        public int StepperValue
        {
            get => (int)GetValue(StepperValueProperty);
            set => SetValue(StepperValueProperty, value);
        }
        public int Steps
        {
            get => (int)GetValue(StepsProperty);
            set => SetValue(StepsProperty, value);
        }
        public bool Enabled
        {
            get => (bool)GetValue(EnabledProperty);
            set => SetValue(EnabledProperty, value);
        }

        #endregion

        #region Methods

        protected override Label GetDetailLabel()
        {
            return StepperCellDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return StepperCellTextLabel;
        }

        protected override Label GetErrorLabel()
        {
            return StepperCellErrorLabel;
        }
        protected override View GetContentView()
        {
            return StepperCellContentView;
        }

        /// <summary>
        /// Returns null, so this cell gives the base class no image element.
        /// </summary>
        protected override CachedImage GetCachedImage()
        {
            return null;
        }
        #endregion
    }
}
