using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PickArtikelContent : ContentView
    {
        public PickArtikelContent()
        {
            InitializeComponent();

            // The row templates written in code, each on the view model's list it shows.
            BindableLayout.SetItemTemplate(ArtikelSpeicherLayout, new DataTemplate(LagerPlatzDataTemplate));
            PickDetailList.ItemTemplate = CreateInfoItemTemplate();
            BindableLayout.SetItemTemplate(QuickButtonLayout, new DataTemplate(LoadDataTemplate));
            PositionList.ItemTemplate = CreatePickPositionTemplate();

            ContentLayout.SizeChanged += SetExpanderMaxContentHeight;

            // The position section is re-pinned whenever its own height or this view's height
            // changes, since both feed its Y offset.
            PositionLayout.SizeChanged += SetExpanderPosition;

            SizeChanged += SetExpanderPosition;
        }

        private void SetExpanderPosition(object sender, EventArgs e)
        {
            // ReSharper disable once CompareOfFloatsByEqualityOperator
            if (PositionLayout.Height <= 0)
                return;

            // Pins the section's bottom edge to this view's bottom.
            RelativeLayout.SetYConstraint(PositionLayout,
                Constraint.Constant(Height - PositionLayout.Height));
        }

        private void SetExpanderMaxContentHeight(object sender, EventArgs e)
        {
            // ReSharper disable once CompareOfFloatsByEqualityOperator
            if (ContentLayout.Height <= 0)
                return;

            var maxDisplayHeight = ContentLayout.Height;
            var artikelMaxHeight = Device.Idiom == TargetIdiom.Tablet
                ? 460
                : 320;

            // expanders need to know their maximum height
            // start with the top ones and account for their size in the maximum remaining display height for the following ones
            SetMaxContentHeight(PositionExpander, maxDisplayHeight);

            // The returned limit has this expander's header, padding and capped content height
            // subtracted. For example, 800 minus a 40 header, 10 padding and 320 content gives 430.
            maxDisplayHeight = SetMaxContentHeight(LagerPlatzLayout, maxDisplayHeight, artikelMaxHeight);

            // the remaining space is used by the artikelexpander
            SetMaxContentHeight(ArtikelLayout, maxDisplayHeight);
        }

        private double SetMaxContentHeight(CustomControls.DefaultExpander expander,
            double maxDisplayHeight, double maxContentHeight = 0)
        {
            // get height of item displayed in header area
            maxDisplayHeight -= expander.HeaderContent.Height;

            if (expander.HeaderContent is Layout layout)
            {
                // Only layout headers carry padding to subtract.
                maxDisplayHeight -= layout.Padding.VerticalThickness;
            }

            // A cap of 0 or one not below the remaining height falls back to the remaining height.
            expander.MaxContentHeight = maxContentHeight > 0 && maxContentHeight < maxDisplayHeight
                ? maxContentHeight
                : maxDisplayHeight;

            // return height to be used as the limit for all subsequent expanders
            return maxDisplayHeight - expander.MaxContentHeight;
        }
    }
}
