/*
 * Builds the page from its compiled XAML and, whenever the binding context changes, drops the
 * search-box switch cell from its table section if that cell is hidden.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    /// <inheritdoc />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewSettingsPage : ViewModelContentPage
    {
        /// <inheritdoc />
        public ViewSettingsPage()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (!this.SearchBoxSwitch.IsVisible)
            {
                // The removal is permanent for this page instance: a later context change that
                // makes the switch visible does not add it back.
                this.TableSection.Remove(this.SearchBoxSwitch);
            }
        }
    }
}
