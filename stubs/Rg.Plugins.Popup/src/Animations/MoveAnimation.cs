// Stand-in for Rg.Plugins.Popup's MoveAnimation: settings only, the stand-in shows popups without animating them.
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
	public class MoveAnimation : IPopupAnimation
	{
		public MoveAnimationOptions PositionIn { get; set; }

		public MoveAnimationOptions PositionOut { get; set; }

		public uint DurationIn { get; set; }

		public uint DurationOut { get; set; }

		public Easing EasingIn { get; set; }

		public Easing EasingOut { get; set; }

		public bool HasBackgroundAnimation { get; set; }
	}
}
