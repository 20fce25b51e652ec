/*
 * Vertical variant of the quantity-entry control: it gives the base class its corner radii,
 * margins and target layout, and stacks each mode element in its own row of the MengeModes grid.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArtikelEingabeVerticalNumPad : ArtikelEingabeMengenEingabe
	{
		public ArtikelEingabeVerticalNumPad()
		{
			InitializeComponent();
		}

		protected override Thickness RadiusFirstElement => new Thickness( 4, 4, 0, 0 );

		protected override Thickness RadiusLastElement => new Thickness( 0, 0, 4, 4 );

		protected override Thickness MarginElement => new Thickness( 6 );

		protected override Layout<View> MengeModesLayout => MengeModes;

		protected override void AddChildrenToLayout( int index, RadBorder item )
		{
			// Rows are rebuilt from the first element, so a repeated fill does not pile up rows
			// left from an earlier call.
			if ( index == 0 )
				MengeModes.RowDefinitions.Clear();

			// Star height gives every element an equal share of the grid's height.
			MengeModes.RowDefinitions.Add( new RowDefinition() { Height = GridLength.Star } );

			MengeModes.AddChild( item,
				index,
				0,
				1, 
				1 );
		}
	}
}
