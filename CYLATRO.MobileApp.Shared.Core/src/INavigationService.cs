/*
 * Navigation contract built on IPageMapper: pages are registered by key, and NavigateTo then shows
 * a view model under such a key for a process controller. NavigateTo returns a Guid, and GoBackTo
 * and insertAfterPageId also take Guid page ids. Events report process controllers being added and
 * removed, and the other members query or trim the navigation stack.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public interface INavigationService : IPageMapper
    {
        event Action<IProcessController> OnProcessControllerAdded;

        event Action<IProcessController> OnProcessControllerRemoved;

        BaseViewModel CurrentNavigationTarget { get; }

        DateTime LastNavigationTime { get; }

        Guid UpcomingViewModelId { get; }

        IViewModelContainer GetPageByKey(string pageKey, BaseViewModel viewModel);

        /// <summary>
        /// Push is the default option, and without insertAfterPageId no insert position is given.
        /// </summary>
        Guid NavigateTo(IProcessController processController, string pageKey, BaseViewModel viewModel, NavigationOptions options = NavigationOptions.Push, Guid? insertAfterPageId = null);

        bool NavigateToProcess(IProcessController processController);

        void NavigateToLastDeniedProcess();

        /// <summary>
        /// By default it goes back one step, and view model handling is skipped only when
        /// skipViewModelHandling is true.
        /// </summary>
        bool GoBack(int count = 1, bool skipViewModelHandling = false);

        bool GoBackTo(Guid pageId);

        bool GoBackTo(IProcessController processController);

        BaseViewModel GetCurrentViewModel();

        Guid GetCurrentViewModelId();

        Guid GetUpcomingOrCurrentViewModelId();

        IProcessController GetCurrentProcessController();

        IViewModelContainer GetCurrentPage();

        bool IsMenuOverlayPresented();

        string GetPrevTitle();

        void Reset();

        bool ClearStack();

        bool ContainsViewModel(BaseViewModel viewModel);

        bool ContainsProcess(Type processControllerType);

        void CloseCurrentProcess();
    }
}
