/*
 * A XAML-defined ArtikelEingabe variant that hands the base class its own location-entry grid and
 * stack through the two overridden getters.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArtikelAndLagerplatzEingabe : ArtikelEingabe
	{
		public ArtikelAndLagerplatzEingabe ()
		{
			// Assigns the named XAML elements; until this runs both getters return null.
			InitializeComponent ();
		}

        protected override Grid GetInputGrid()
        {
            return LagerplatzInputGrid;
        }

        protected override StackLayout GetInputStack()
        {
            return LagerplatzInputStack;
        }
    }
}
