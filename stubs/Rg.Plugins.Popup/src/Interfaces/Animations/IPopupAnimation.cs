// Stand-in for Rg.Plugins.Popup's IPopupAnimation: the animation a popup page is shown and hidden with.
namespace Rg.Plugins.Popup.Interfaces.Animations
{
	public interface IPopupAnimation
	{
	}
}
