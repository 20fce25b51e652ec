/*
 * Recolors the cell's type image each time its binding context changes, replacing the gray
 * "#d8d8d8" with the quick-slot label's current text color.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PicklistenVorlageViewCell : ViewCell
    {
		public PicklistenVorlageViewCell ()
		{
			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Runs after the base call so the label's color already reflects the newly bound item.
            SetImageColor();
        }

        private void SetImageColor()
        {
            TypImage.ReplaceStringMap = ColorController.GetStringMap("#d8d8d8", QuickSlotLabel.TextColor, true);
        }
    }
}
