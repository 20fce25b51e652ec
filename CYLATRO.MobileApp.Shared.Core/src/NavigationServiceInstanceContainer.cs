/*
 * Holds one immutable navigation stack entry. The constructor rejects a blank page key and null
 * page, view model or controller, so NavigationService can use these members without null checks.
 * The Id is the value NavigateTo returns and GoBackTo looks up.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
	[ExcludeFromCodeCoverage]
	internal class NavigationServiceInstanceContainer
	{
		public NavigationServiceInstanceContainer(Guid id, string pageKey, IViewModelContainer page, BaseViewModel viewModel, IProcessController processController, bool isModal)
		{
			if (string.IsNullOrWhiteSpace(pageKey))
			{
				throw new ArgumentException("you must provide a pagekey");
			}

			Id = id;
			PageKey = pageKey;
			Page = page ?? throw new ArgumentNullException(nameof(page));
			ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
			ProcessController = processController ?? throw new ArgumentNullException(nameof(processController));
			IsModal = isModal;
		}

		public Guid Id { get; }

		public string PageKey { get; }

		public IViewModelContainer Page { get; }

		public BaseViewModel ViewModel { get; }

		public IProcessController ProcessController { get; }

		/// <summary>
		/// True only for entries pushed with PushModal; these survive the trimming done when a
		/// lower view model appears.
		/// </summary>
		public bool IsModal { get; }
	}
}
