/*
 * A list cell that shows a switch beside text, detail and error labels. It reuses the image-cell
 * base by handing it its own XAML labels and content view, and no cached image. The SwitchOn value
 * is copied into the switch whenever that property changes or a non-null binding context arrives.
 * The copy is skipped once the cell reports itself disposed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultSwitchCell : DefaultImageCell
    {
        /// <summary>
        /// Defaults to false and binds two-way by default. No property-changed callback is given
        /// here, so OnPropertyChanged below is what copies the value to the switch.
        /// </summary>
        public static readonly BindableProperty SwitchOnProperty =
            BindableProperty.Create(nameof(SwitchOn), typeof(bool), typeof(DefaultSwitchCell), false, propertyChanged: null,
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty EnabledProperty =
            BindableProperty.Create(nameof(Enabled), typeof(bool), typeof(DefaultSwitchCell), true, defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty SwitchAutomationIdProperty =
            BindableProperty.Create(nameof(SwitchAutomationId), typeof(string), typeof(DefaultSwitchCell), null, defaultBindingMode: BindingMode.OneWay);

        public DefaultSwitchCell()
        {
            InitializeComponent();
        }

        public bool SwitchOn
        {
            get => (bool)GetValue(SwitchOnProperty);
            set => SetValue(SwitchOnProperty, value);
        }

        public bool Enabled
        {
            get => (bool)GetValue(EnabledProperty);
            set => SetValue(EnabledProperty, value);
        }

        public string SwitchAutomationId
        {
            get => (string)GetValue(SwitchAutomationIdProperty);
            set => SetValue(SwitchAutomationIdProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Only a non-null context triggers a sync, so clearing the context leaves the switch
            // as it was.
            if (BindingContext != null)
            {
                UpdateSwitchOn();
            }
        }


        protected override Label GetDetailLabel()
        {
            return SwitchCellDetailLabel;
        }

        protected override Label GetTextLabel()
        {
            return SwitchCellTextLabel;
        }

        protected override Label GetErrorLabel()
        {
            return SwitchCellErrorLabel;
        }

        protected override View GetContentView()
        {
            return SwitchCellContentView;
        }

        /// <summary>
        /// Returning null gives the base no image view for this cell.
        /// </summary>
        protected override global::FFImageLoading.Forms.CachedImage GetCachedImage()
        {
            return null;
        }

        /// <summary>
        /// Copies SwitchOn into the XAML switch in one direction only. The switch's own toggling is
        /// not read back by this method.
        /// </summary>
        void UpdateSwitchOn()
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                SwitchView.IsToggled = SwitchOn;
            }
            catch (ObjectDisposedException)
            {
                // since extended cells can be asynchronously created in certain cases (i.e. collection view bindings)
                // there's a chance this code will be running when the renderer is already disposed
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only a SwitchOn change re-syncs the switch. Every other property name goes only
            // through the base handler.
            if (propertyName == SwitchOnProperty.PropertyName)
            {
                UpdateSwitchOn();
            }
        }
    }
}
