// Stand-in for Telerik's RadButton: a Button with a per-side border thickness.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
	public class RadButton : Button
	{
		public static readonly BindableProperty BorderThicknessProperty =
			BindableProperty.Create(nameof(BorderThickness), typeof(Thickness), typeof(RadButton), default(Thickness));

		public Thickness BorderThickness
		{
			get => (Thickness)GetValue(BorderThicknessProperty);
			set => SetValue(BorderThicknessProperty, value);
		}
	}
}
