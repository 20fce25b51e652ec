/*
 * Shows a picker inside the layout inherited from DefaultImageCell, with bindable ItemsSource,
 * SelectedItem and PickerAutomationId properties. Values of ItemsSource and SelectedItem are
 * pushed onto the inner PickerView when either property changes and when a non-null binding
 * context arrives. The base class reaches this cell's labels and content view through the
 * overridden getters.
 */
using FFImageLoading.Forms;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using System.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultPickerCell : DefaultImageCell
    {
        public static readonly BindableProperty ItemsSourceProperty
           = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(DefaultPickerCell), null, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Binds two-way by default, unlike the other two properties.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty
            = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DefaultPickerCell), null, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty PickerAutomationIdProperty
            = BindableProperty.Create(nameof(PickerAutomationId), typeof(string), typeof(DefaultPickerCell), null, defaultBindingMode: BindingMode.OneWay);

        public DefaultPickerCell() => InitializeComponent();

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string PickerAutomationId
        {
            get => (string)GetValue(PickerAutomationIdProperty);
            set => SetValue(PickerAutomationIdProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context pushes nothing, so the picker keeps its last items and selection.
            if (BindingContext != null)
            {
                // Items go in first, since the Xamarin.Forms Picker resolves SelectedItem by
                // finding it in its current ItemsSource.
                UpdateItemsList();
                UpdateSelectedItem();
            }
        }

        protected override Label GetDetailLabel() => PickerCellDetailLabel;
        protected override Label GetTextLabel() => PickerCellTextLabel;
        protected override Label GetErrorLabel() => PickerCellErrorLabel;
        protected override View GetContentView() => PickerCellContentView;
        /// <summary>
        /// This cell hands the base class no image view.
        /// </summary>
        protected override CachedImage GetCachedImage() => null;
        private void UpdateItemsList() => PickerView.ItemsSource = ItemsSource;
        private void UpdateSelectedItem() => PickerView.SelectedItem = SelectedItem;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only these two properties are forwarded to the picker; any other property name is
            // handled by the base call alone.
            if (propertyName == ItemsSourceProperty.PropertyName)
            {
                UpdateItemsList();
            }
            else if (propertyName == SelectedItemProperty.PropertyName)
            {
                UpdateSelectedItem();
            }
        }
    }
}
