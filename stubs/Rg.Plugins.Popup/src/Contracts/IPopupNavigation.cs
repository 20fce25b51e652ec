// Stand-in for Rg.Plugins.Popup's IPopupNavigation: the stack of popup pages shown above the app's pages.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Contracts
{
	public interface IPopupNavigation
	{
		/// <summary>The open popups, bottom first; the last one is on top.</summary>
		IReadOnlyList<PopupPage> PopupStack { get; }

		Task PushAsync(PopupPage page, bool animate = true);

		Task PopAsync(bool animate = true);

		Task PopAllAsync(bool animate = true);

		Task RemovePageAsync(PopupPage page, bool animate = true);
	}
}
