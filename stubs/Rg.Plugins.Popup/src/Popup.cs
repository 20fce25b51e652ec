// Stand-in for Rg.Plugins.Popup's Popup start-up class (the platform start-up call 005's MainActivity makes).
namespace Rg.Plugins.Popup
{
	public static class Popup
	{
		/// <summary>
		/// The popups live in <see cref="Services.PopupNavigation"/> on every platform here, so
		/// there is nothing to set up.
		/// </summary>
		public static void Init(object context)
		{
		}
	}
}
