/*
 * Sound settings page that removes the vibration section from its table whenever the binding
 * context changes while the vibration switch reports not enabled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class SoundsPage : ViewModelContentPage
	{
		public SoundsPage()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (!VibrationEnabledSwitch.Enabled)
            {
                // Nothing here adds the section back, so once removed it stays gone even if
                // Enabled later becomes true.
                TableView.Root.Remove(VibrationSection);
            }
        }
    }
}
