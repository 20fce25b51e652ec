/*
 * Code-behind for a compiled-XAML cell deriving from ContextActionCell; its layout lives in the
 * XAML.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PicklisteCell : CustomControls.ContextActionCell
    {
		public PicklisteCell()
		{
			// Builds the XAML-declared content; named elements stay null until this runs.
			InitializeComponent ();
		}
    }
}
