// Stand-in for Rg.Plugins.Popup's ScaleAnimation: settings only, the stand-in shows popups without animating them.
namespace Rg.Plugins.Popup.Animations
{
	public class ScaleAnimation : MoveAnimation
	{
		public double ScaleIn { get; set; }

		public double ScaleOut { get; set; }
	}
}
