// Stand-in for Telerik's AnimationSettings: whether a control animates its changes (the stand-ins never animate).
using Xamarin.Forms;

namespace Telerik.XamarinForms.Common
{
	public class AnimationSettings : BindableObject
	{
		public static readonly BindableProperty EnabledProperty =
			BindableProperty.Create(nameof(Enabled), typeof(bool), typeof(AnimationSettings), true);

		public bool Enabled
		{
			get => (bool)GetValue(EnabledProperty);
			set => SetValue(EnabledProperty, value);
		}
	}
}
