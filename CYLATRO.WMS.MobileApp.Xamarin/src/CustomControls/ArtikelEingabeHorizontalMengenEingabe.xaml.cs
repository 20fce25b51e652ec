/*
 * Horizontal variant of the quantity-entry control: it supplies horizontal spacing values and the
 * mode container to the base class, and on every size change decides whether the quantity-mode
 * buttons fit in one row or are replaced by an expander. The size handler is attached in the
 * constructor and detached on dispose or when the binding context is cleared.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Interaction logic for ArtikelEingabeHorizontalMengenEingabe.xaml
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabeHorizontalMengenEingabe : ArtikelEingabeMengenEingabe
    {
        public ArtikelEingabeHorizontalMengenEingabe() : base()
        {
            InitializeComponent();
            SizeChanged += OnSizeChanged;
        }

        protected override Thickness RadiusFirstElement => new Thickness(4, 0, 0, 4);
        protected override Thickness RadiusLastElement => new Thickness(0, 4, 4, 0);
        protected override Thickness MarginElement => new Thickness(10, 6);
        protected override Layout<View> MengeModesLayout => MengeModes;

        protected override void Dispose(bool disposing)
        {
            SizeChanged -= OnSizeChanged;
            base.Dispose(disposing);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext == null)
            {
                SizeChanged -= OnSizeChanged;
            }
        }

        protected override void SetExpanderVisibility()
        {
            // Width is not positive before the first layout pass, so nothing is decided until a
            // real size and a view model exist.
            if (Width > 0 && ViewModel != null)
            {
                // Needs 116 plus 40 per mode; with three modes, a width of 200 is under 236, so
                // the expander is shown.
                if (Width < (116 + (ViewModel.AvailableMengenModes.Count * 40)))
                {
                    MengeModes.IsVisible = false;
                    Expander.IsVisible = true;
                }
                else
                {
                    MengeModes.IsVisible = true;
                    Expander.IsVisible = false;
                    // The mode list is refreshed only when the row is visible.
                    SetAvailableMengenModes();
                }
            }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            SetExpanderVisibility();
        }
    }
}
