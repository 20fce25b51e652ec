// Stand-in for Rg.Plugins.Popup's PopupNavigation: keeps the popup stack and runs each popup's appearing/disappearing.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
	public class PopupNavigation : IPopupNavigation
	{
		private static IPopupNavigation _instance;

		private readonly List<PopupPage> _popupStack = new List<PopupPage>();

		public static IPopupNavigation Instance => _instance ?? (_instance = new PopupNavigation());

		public IReadOnlyList<PopupPage> PopupStack => _popupStack;

		public Task PushAsync(PopupPage page, bool animate = true)
		{
			if (page == null)
				throw new ArgumentNullException(nameof(page));
			if (_popupStack.Contains(page))
				throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");

			// A popup is not part of the navigation stack, so it takes the application as its
			// parent: its static and dynamic resources then resolve as on any other page.
			if (page.Parent == null)
				page.Parent = Application.Current;

			_popupStack.Add(page);
			page.SendAppearing();

			return Task.CompletedTask;
		}

		public Task PopAsync(bool animate = true)
		{
			if (_popupStack.Count == 0)
				throw new InvalidOperationException("No Page in PopupStack");

			return RemovePageAsync(_popupStack[_popupStack.Count - 1], animate);
		}

		public async Task PopAllAsync(bool animate = true)
		{
			if (_popupStack.Count == 0)
				throw new InvalidOperationException("No Page in PopupStack");

			while (_popupStack.Count > 0)
				await RemovePageAsync(_popupStack[_popupStack.Count - 1], animate);
		}

		public Task RemovePageAsync(PopupPage page, bool animate = true)
		{
			if (page == null)
				throw new ArgumentNullException(nameof(page));
			if (!_popupStack.Contains(page))
				throw new InvalidOperationException("The page has not been pushed yet or has been removed already");

			_popupStack.Remove(page);
			page.SendDisappearing();

			if (page.Parent == Application.Current)
				page.Parent = null;

			return Task.CompletedTask;
		}
	}
}
