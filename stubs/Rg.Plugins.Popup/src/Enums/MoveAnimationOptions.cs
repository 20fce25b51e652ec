// Stand-in for Rg.Plugins.Popup's MoveAnimationOptions: the side a popup animation starts from or ends at.
namespace Rg.Plugins.Popup.Enums
{
	public enum MoveAnimationOptions
	{
		Center,
		Left,
		Right,
		Top,
		Bottom
	}
}
