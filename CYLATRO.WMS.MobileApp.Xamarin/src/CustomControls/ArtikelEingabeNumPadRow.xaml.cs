/*
 * Content view that switches its number stack between horizontal and vertical layout each time its
 * allocated width crosses 700.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArtikelEingabeNumPadRow : ContentView
	{
		public ArtikelEingabeNumPadRow()
		{
			InitializeComponent ();
        }

        /// <summary>
        /// If the width is too small change the stacklayout from horizontal to vertical
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            
            // For example, a width of 650 gives a vertical stack, while 700 or more gives
            // horizontal.
            if (width < 700)
            {
                // Orientation is only assigned when it differs, so repeated allocations at similar
                // widths leave it unchanged.
                if (NumberStack.Orientation == StackOrientation.Horizontal)
                    NumberStack.Orientation = StackOrientation.Vertical;
            }
            else if ( NumberStack.Orientation == StackOrientation.Vertical)
                NumberStack.Orientation = StackOrientation.Horizontal;
        }
    }
}
