// Stand-in for Rg.Plugins.Popup's PopupPage: a content page that PopupNavigation shows above the app's pages.
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
	public class PopupPage : ContentPage
	{
		/// <summary>
		/// The default is null in this stub, whereas the plugin gives each page a ScaleAnimation;
		/// no animation is played here.
		/// </summary>
		public static readonly BindableProperty AnimationProperty =
			BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

		public static readonly BindableProperty IsAnimationEnabledProperty =
			BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(PopupPage), true);

		public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
			BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

		public IPopupAnimation Animation
		{
			get => (IPopupAnimation)GetValue(AnimationProperty);
			set => SetValue(AnimationProperty, value);
		}

		public bool IsAnimationEnabled
		{
			get => (bool)GetValue(IsAnimationEnabledProperty);
			set => SetValue(IsAnimationEnabledProperty, value);
		}

		public bool CloseWhenBackgroundIsClicked
		{
			get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
			set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
		}
	}
}
