/*
 * A list cell whose content is defined entirely in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BoxenGroupCell : ViewCell
    {
		public BoxenGroupCell ()
		{
			// Builds the XAML-defined views; without this call the cell stays empty.
			InitializeComponent ();
		}
	}
}
