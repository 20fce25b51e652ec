/*
 * Content view built from compiled XAML that exposes one bindable boolean, StockOutRestVisible,
 * which is false unless set or bound.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SubsetInputSummary : ContentView
	{
		public static readonly BindableProperty StockOutRestVisibleProperty =
			BindableProperty.Create(nameof(StockOutRestVisible), typeof(bool), typeof(SubsetInputSummary), false);
			
		public bool StockOutRestVisible
		{
			// The wrapper goes through GetValue and SetValue so that bindings and styles see the
			// same stored value.
			get => (bool)GetValue(StockOutRestVisibleProperty);
			set => SetValue(StockOutRestVisibleProperty, value);
		}

		public SubsetInputSummary()
		{
			InitializeComponent();
		}
	}
}
