/*
 * Tracks the app's navigation stack and keeps it in step with the platform presenter. Each stack
 * entry pairs a page, its view model, the owning process controller and a modal flag, and all
 * stack access is serialized by locking the list itself. NavigateTo resolves a page type by key,
 * optionally clears or trims the stack on the main thread dispatcher, pushes a new entry and asks
 * the presenter to show it. Back navigation removes entries from the top: the view model may
 * handle or block the request, and when a controller's last entry goes, the controller may block
 * it or is reported removed. A view model that appears drops the non-modal entries above it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
	public class NavigationService : INavigationService, IPageMapper
	{
		private readonly IAnalyticsService _analyticsService;
		private readonly IMainThreadDispatcher _mainThreadDispatcher;
		private readonly ILogger _logger;
		private readonly IServiceProvider _serviceProvider;
		private readonly IViewModelContainerPresenter _viewModelContainerPresenter;
		/// <summary>
		/// Page key to container type; locked separately from the stack.
		/// </summary>
		private readonly Dictionary<string, Type> _containerTypesByKey = new Dictionary<string, Type>();
		private readonly List<NavigationServiceInstanceContainer> _stack = new List<NavigationServiceInstanceContainer>();
		/// <summary>
		/// Set when NavigateToProcess cannot clear the stack, so NavigateToLastDeniedProcess can
		/// retry that process later.
		/// </summary>
		private IProcessController _lastDeniedProcessController;
		/// <summary>
		/// Id of the page being navigated to; set before the dispatched work and reset to empty
		/// once the presenter call has been issued.
		/// </summary>
		private Guid _upcomingViewModelId;

		public NavigationService(IViewModelContainerPresenter viewModelContainerPresenter, IAnalyticsService analyticsService, IMainThreadDispatcher mainThreadDispatcher, ILogger logger, IServiceProvider serviceProvider)
		{
			_analyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
			_mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_viewModelContainerPresenter = viewModelContainerPresenter ?? throw new ArgumentNullException(nameof(viewModelContainerPresenter));
			_serviceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
		}

		#region Events

		public event Action<IProcessController> OnProcessControllerAdded;
		public event Action<IProcessController> OnProcessControllerRemoved;

		#endregion

		#region Properties

		public BaseViewModel CurrentNavigationTarget { get; private set; }
		public DateTime LastNavigationTime { get; private set; }

		public string CurrentPageKey
		{
			get
			{
				lock (_stack)
				{
					return _stack.LastOrDefault()?.PageKey;
				}
			}
		}

		public Guid UpcomingViewModelId
		{
			get
			{
				lock (_stack)
				{
					return _upcomingViewModelId;
				}
			}
			private set
			{
				lock (_stack)
				{
					_upcomingViewModelId = value;
				}
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Removing the listeners before adding them stops a view model that is pushed again from
		/// being subscribed twice.
		/// </summary>
		private void AddInstanceContainer(IProcessController processController, string pageKey, BaseViewModel viewModel, Guid contentId, IViewModelContainer page, bool isModal)
		{
			lock (_stack)
			{
				viewModel.IsGettingRemovedFromViewStack = false;

				RemoveViewModelListener(viewModel);
				AddViewModelListener(viewModel);

				// Checked before the add so OnProcessControllerAdded fires only for the
				// controller's first entry on the stack.
				var containsProcessController = ContainsProcessController(processController);
				_stack.Add(new NavigationServiceInstanceContainer(contentId, pageKey, page, viewModel, processController, isModal));

				if (!containsProcessController)
				{
					OnProcessControllerAdded?.Invoke(processController);
				}
			}
		}

		/// <summary>
		/// Checks run in order: unless disposeAnyway, the view model may handle the request or
		/// refuse disposal; skipNavigationServiceHandling then returns NotHandled and leaves the
		/// stack as it is. Otherwise the entry is removed, and if its controller owns no other
		/// entry and is not nextProcessController, the controller must agree to terminate or the
		/// entry is put back.
		/// </summary>
		private NavigationBackResult RemoveInstanceContainer(NavigationServiceInstanceContainer container, bool disposeAnyway = false, IProcessController nextProcessController = null, bool skipViewModelHandling = false, bool skipNavigationServiceHandling = false)
		{
			lock (_stack)
			{
				if (!disposeAnyway)
				{
					if (!skipViewModelHandling && container.ViewModel.HandleGoBackRequest())
					{
						return new NavigationBackResult(NavigationBackAction.HandledByViewModel);
					}

					if (!container.ViewModel.CanDisposeViewModel())
					{
						return new NavigationBackResult(NavigationBackAction.BlockedByViewModel);
					}
				}

				if (skipNavigationServiceHandling)
				{
					return new NavigationBackResult(NavigationBackAction.NotHandled);
				}

				RemoveViewModelListener(container.ViewModel);

				// Removed before the controller check so ContainsProcessController sees only the
				// remaining entries.
				_stack.Remove(container);

				//Process controller changed?
				if (!ReferenceEquals(nextProcessController, container.ProcessController) && !ContainsProcessController(container.ProcessController))
				{
					if (disposeAnyway || container.ProcessController.CanTerminate())
					{
						OnProcessControllerRemoved?.Invoke(container.ProcessController);
					}
					else
					{
						// Rollback: the entry is appended back on top with its listeners, and the
						// result blocks the caller.
						AddViewModelListener(container.ViewModel);
						_stack.Add(container);
						return new NavigationBackResult(NavigationBackAction.BlockedByController);
					}
				}

				// A page still showing keeps its view model, flagged as being removed; a page not
				// showing has its view model detached.
				if (container.Page?.CoreViewModel != null)
				{
					if (container.Page.CoreViewModel.HasAppearance)
					{
						container.Page.CoreViewModel.IsGettingRemovedFromViewStack = true;
					}
					else
					{
						container.Page.CoreViewModel = null;
					}
				}
			}

			return new NavigationBackResult(NavigationBackAction.HandledByNavigationService);
		}

		private void AddViewModelListener(BaseViewModel viewModel)
		{
			viewModel.OnAppearingEvent += ViewModel_OnAppearingEvent;
			viewModel.OnDisappearingEvent += ViewModel_OnDisappearingEvent;
		}

		private void RemoveViewModelListener(BaseViewModel viewModel)
		{
			viewModel.OnAppearingEvent -= ViewModel_OnAppearingEvent;
			viewModel.OnDisappearingEvent -= ViewModel_OnDisappearingEvent;
		}

		/// <summary>
		/// Any tracked view model appearing ends the pending navigation target, and entries above
		/// it are dropped to match what the platform now shows.
		/// </summary>
		private void ViewModel_OnAppearingEvent(BaseViewModel viewModel)
		{
			CurrentNavigationTarget = null;

			RemoveContainersAbove(viewModel);
		}

		private void ViewModel_OnDisappearingEvent(BaseViewModel viewModel)
		{
		}

		/// <summary>
		/// Example: stack A, B, C (modal), D and A appears: index is 0, B, C and D are taken, the
		/// modal C is kept, and D then B are force-removed. The last matching entry is used when a
		/// view model appears more than once.
		/// </summary>
		private void RemoveContainersAbove(BaseViewModel viewModel)
		{
			lock (_stack)
			{
				var index = _stack.FindLastIndex(c => ReferenceEquals(c.ViewModel, viewModel));

				if (index < 0)
				{
					return;
				}

				var startIndex = index + 1;
				var count = _stack.Count - startIndex;

				if (count < 1)
				{
					return;
				}

				var toRemove = _stack.GetRange(startIndex, count);

				toRemove = toRemove.Where(n => !n.IsModal).ToList();

				if (toRemove.Count < 1)
				{
					return;
				}

				RemoveInstanceContainers(toRemove, true);
				_analyticsService.TrackPage(CurrentPageKey);
				LastNavigationTime = DateTime.Now;
			}
		}

		/// <summary>
		/// Without disposeAnyway, every distinct controller on the stack is asked first; if any
		/// refuses to terminate, nothing is removed and false is returned.
		/// </summary>
		private bool ClearStack(bool disposeAnyway, IProcessController nextProcessController = null)
		{
			lock (_stack)
			{
				if (!disposeAnyway)
				{
					if (_stack.Select(c => c.ProcessController).Distinct().Reverse().Any(controller => !controller.CanTerminate()))
					{
						return false;
					}
				}

				// Copied because RemoveInstanceContainer changes the stack while the list is
				// walked.
				var toRemove = new List<NavigationServiceInstanceContainer>(_stack);

				return !RemoveInstanceContainers(toRemove, disposeAnyway, nextProcessController).IsBlocked;
			}
		}

		/// <summary>
		/// Removes the given entries from the top down and returns the result of the last attempt;
		/// a blocking result stops the walk with the remaining entries left in place.
		/// </summary>
		private NavigationBackResult RemoveInstanceContainers(List<NavigationServiceInstanceContainer> toRemove, bool disposeAnyway = false, IProcessController nextProcessController = null)
		{
			var remove = new NavigationBackResult(NavigationBackAction.NotHandled);
			lock (_stack)
			{
				// The list is in stack order, so reversing it puts the topmost entry first.
				toRemove.Reverse();
				var skipViewModelHandling = false;
				for (var i = 0; i < toRemove.Count;)
				{
					var container = toRemove[i];

					remove = RemoveInstanceContainer(container, disposeAnyway, nextProcessController, skipViewModelHandling);

					if (remove.IsBlocked)
					{
						break;
					}

					// The index advances only on a real removal; when a view model handles the
					// request the same entry is tried once more without view model handling, so
					// it is removed unless it blocks.
					if (remove.Action == NavigationBackAction.HandledByNavigationService)
					{
						i++;
						skipViewModelHandling = false;
					}
					else
					{
						skipViewModelHandling = true;
					}
				}
			}

			return remove;
		}

		/// <summary>
		/// Pops up to count entries from the top. When only one entry remains, it goes through the
		/// view model checks but is never removed, so the stack is not emptied by going back.
		/// </summary>
		private NavigationBackResult RemoveLastInstanceContainers(int count, IProcessController nextProcessController = null, bool skipViewModelHandling = false)
		{
			var remove = new NavigationBackResult(NavigationBackAction.NotHandled);
			lock (_stack)
			{
				for (var i = 0; i < count; i++)
				{
					if (_stack.Count < 1)
					{
						break;
					}

					var isLast = _stack.Count == 1;

					remove = RemoveInstanceContainer(_stack.Last(), nextProcessController: nextProcessController, skipViewModelHandling: skipViewModelHandling, skipNavigationServiceHandling: isLast);

					if (remove.IsBlocked)
					{
						break;
					}
				}
			}

			return remove;
		}

		private NavigationServiceInstanceContainer GetNavigationContainerWithId(Guid pageId)
		{
			lock (_stack)
			{
				return _stack.FirstOrDefault(c => c.Id == pageId);
			}
		}

		/// <summary>
		/// Number of entries above the page, or -1 if it is not on the stack. Example: five entries
		/// with the page at index 1 gives 5 - 1 - 1 = 3 steps.
		/// </summary>
		private int GetStepsToGoBackTo(Guid pageId)
		{
			lock (_stack)
			{
				var container = GetNavigationContainerWithId(pageId);

				if (container == null)
				{
					return -1;
				}

				var index = _stack.IndexOf(container);

				return _stack.Count - index - 1;
			}
		}

		private bool ContainsProcessController(IProcessController processController)
		{
			lock (_stack)
			{
				return _stack.Any(c => ReferenceEquals(c.ProcessController, processController));
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Each call creates a new container instance through the service provider and attaches the
		/// view model; an unregistered key throws ArgumentException.
		/// </summary>
		public IViewModelContainer GetPageByKey(string pageKey, BaseViewModel viewModel)
		{
			lock (_containerTypesByKey)
			{
				if (_containerTypesByKey.ContainsKey(pageKey))
				{
					var container = _containerTypesByKey[pageKey];
					var instance = (IViewModelContainer)_serviceProvider.CreateInstance(container);
					instance.CoreViewModel = viewModel;
					return instance;
				}

				throw new ArgumentException("No such page: " + pageKey + ". Did you forget to call NavigationService.RegisterPage?", nameof(pageKey));
			}
		}

		/// <summary>
		/// The new entry's id is returned whether or not the dispatched work later aborts because
		/// the stack could not be cleared or trimmed.
		/// </summary>
		public Guid NavigateTo(IProcessController processController, string pageKey, BaseViewModel viewModel, NavigationOptions options = NavigationOptions.Push, Guid? insertAfterPageId = null)
		{
			var contentId = Guid.NewGuid();
			LastNavigationTime = DateTime.Now;
			UpcomingViewModelId = contentId;

			_mainThreadDispatcher.Invoke(() =>
			{
				var page = GetPageByKey(pageKey, viewModel);

				// When setting a new root page: try to close all running processes
				if (options == NavigationOptions.SetRoot)
				{
					// Passing the incoming controller keeps it from being reported removed while
					// its old entries are cleared.
					if (!ClearStack(false, processController))
					{
						// On refusal, an open menu overlay is closed and the navigation is
						// abandoned.
						if (_viewModelContainerPresenter?.IsMenuOverlayPresented() ?? false)
						{
							_viewModelContainerPresenter.CloseMenu();
						}

						return;
					}
				}

				var goBackCount = 0;

				if (insertAfterPageId.HasValue)
				{
					// The pages above the given one are popped first, without view model handling,
					// and the same count is passed to the presenter so it can drop them as well.
					goBackCount = GetStepsToGoBackTo(insertAfterPageId.Value);
					var removed = RemoveLastInstanceContainers(goBackCount, processController, true);

					if (removed.IsBlocked)
					{
						return;
					}
				}

				CurrentNavigationTarget = viewModel;
				// Only PushModal entries are marked modal; SetRoot and Push entries are not.
				AddInstanceContainer(processController, pageKey, viewModel, contentId, page, options == NavigationOptions.PushModal);
				_analyticsService.TrackPage(pageKey);

				if (options == NavigationOptions.SetRoot)
				{
					_viewModelContainerPresenter.SetRootPageAsync(page).FireAndForget(_logger);
				}
				else if (options == NavigationOptions.Push)
				{
					_viewModelContainerPresenter.ShowPageAsync(page, goBackCount).FireAndForget(_logger);
				}
				else if (options == NavigationOptions.PushModal)
				{
					_viewModelContainerPresenter.ShowPageModalAsync(page, goBackCount).FireAndForget(_logger);
				}

				// Reset after the presenter call is issued; the call is not awaited.
				UpcomingViewModelId = Guid.Empty;
			});

			return contentId;
		}

		/// <summary>
		/// Uses the public ClearStack, so the presenter is reset on success and the new controller
		/// is then started. On refusal, the controller is remembered for
		/// NavigateToLastDeniedProcess.
		/// </summary>
		public bool NavigateToProcess(IProcessController processController)
		{
			var processChanged = ClearStack();

			if (processChanged)
			{
				_lastDeniedProcessController = null;
				if (processController != null)
				{
					processController.Start();
					return processChanged;
				}
			}
			else
			{
				_lastDeniedProcessController = processController;
			}

			return processChanged;
		}

		/// <summary>
		/// Retries the remembered process, or falls back to going back one page when none is
		/// stored.
		/// </summary>
		public void NavigateToLastDeniedProcess()
		{
			if (_lastDeniedProcessController != null)
			{
				NavigateToProcess(_lastDeniedProcessController);
			}
			else
			{
				GoBack(1);
			}
		}

		public BaseViewModel GetCurrentViewModel()
		{
			BaseViewModel viewModel = null;

			lock (_stack)
			{
				if (_stack.Any())
				{
					viewModel = _stack.Last().ViewModel;
				}
			}

			return viewModel;
		}

		public Guid GetCurrentViewModelId()
		{
			var id = Guid.Empty;

			lock (_stack)
			{
				if (_stack.Any())
				{
					id = _stack.Last().Id;
				}
			}

			return id;
		}

		/// <summary>
		/// While a navigation is in flight the upcoming id wins over the top of the stack.
		/// </summary>
		public Guid GetUpcomingOrCurrentViewModelId()
		{
			var id = UpcomingViewModelId;
			if (id == Guid.Empty)
			{
				id = GetCurrentViewModelId();
			}

			return id;
		}

		public IProcessController GetCurrentProcessController()
		{
			IProcessController processController = null;

			lock (_stack)
			{
				if (_stack.Any())
				{
					processController = _stack.Last().ProcessController;
				}
			}

			return processController;
		}

		public IViewModelContainer GetCurrentPage()
		{
			IViewModelContainer page = null;

			lock (_stack)
			{
				if (_stack.Any())
				{
					page = _stack.Last().Page;
				}
			}

			return page;
		}

		public bool IsMenuOverlayPresented()
		{
			if (_viewModelContainerPresenter == null)
			{
				return false;
			}

			return _viewModelContainerPresenter.IsMenuOverlayPresented();
		}

		/// <summary>
		/// Returns true for any outcome except NotHandled, including blocked and handled by the
		/// view model. The presenter is told to go back and the page tracked only when entries were
		/// actually removed.
		/// </summary>
		public bool GoBack(int count = 1, bool skipViewModelHandling = false)
		{
			LastNavigationTime = DateTime.Now;

			lock (_stack)
			{
				if (count < 1)
				{
					_logger.Log($"{nameof(NavigationService)}#{nameof(GoBack)}: Count ({count}) has to be >= 1");
					return false;
				}

				var result = RemoveLastInstanceContainers(count, skipViewModelHandling: skipViewModelHandling);

				if (result.Action == NavigationBackAction.HandledByNavigationService)
				{
					_mainThreadDispatcher.Invoke(() =>
					{
						_analyticsService.TrackPage(CurrentPageKey);
						_viewModelContainerPresenter.GoBackAsync(count).FireAndForget(_logger);
					});
				}

				return result.Action != NavigationBackAction.NotHandled;
			}
		}

		/// <summary>
		/// Returns true as soon as the page is found; zero steps means it is already on top. The
		/// result of the GoBack call, which skips view model handling, is not reflected in the
		/// return value.
		/// </summary>
		public bool GoBackTo(Guid pageId)
		{
			lock (_stack)
			{
				var steps = GetStepsToGoBackTo(pageId);

				if (steps < 0)
				{
					return false;
				}

				if (steps < 1)
				{
					return true;
				}

				GoBack(steps, true);

				return true;
			}
		}

		/// <summary>
		/// Targets the controller's topmost entry, so its lower pages remain.
		/// </summary>
		public bool GoBackTo(IProcessController processController)
		{
			lock (_stack)
			{
				var containerWithController = _stack.LastOrDefault(c => ReferenceEquals(c.ProcessController, processController));
				if (containerWithController == null)
				{
					return false;
				}

				return GoBackTo(containerWithController.Id);
			}
		}

		/// <summary>
		/// Title of the entry below the top, or null when there are fewer than two entries or that
		/// view model is not an IPageViewModel.
		/// </summary>
		public string GetPrevTitle()
		{
			lock (_stack)
			{
				var current = _stack.Count;
				if (current > 1 && _stack[current - 2].ViewModel is IPageViewModel pageViewModel)
				{
					return pageViewModel.Title;
				}
			}

			return null;
		}

		/// <summary>
		/// Forces removal without asking view models or controllers, then resets the presenter.
		/// </summary>
		public void Reset()
		{
			ClearStack(true);
			_viewModelContainerPresenter.Reset();
		}

		/// <summary>
		/// The presenter is reset only when every entry was removed.
		/// </summary>
		public bool ClearStack()
		{
			if (ClearStack(false))
			{
				_viewModelContainerPresenter.Reset();
				return true;
			}

			return false;
		}

		public bool ContainsViewModel(BaseViewModel viewModel)
		{
			lock (_stack)
			{
				return _stack.Any(c => ReferenceEquals(c.ViewModel, viewModel));
			}
		}

		/// <summary>
		/// Matches the exact runtime type; subclasses of the given type do not count.
		/// </summary>
		public bool ContainsProcess(Type processControllerType)
		{
			lock (_stack)
			{
				return _stack.Any(c => c.ProcessController.GetType() == processControllerType);
			}
		}

		/// <summary>
		/// Goes back to the topmost entry owned by another controller. Example: A1, A2, B1, B2 with
		/// B current goes back to A2, two steps. Nothing happens when every entry belongs to the
		/// current controller.
		/// </summary>
		public void CloseCurrentProcess()
		{
			lock (_stack)
			{
				var processController = GetCurrentProcessController();
				var lastContainerOfCurrentProcess = _stack.LastOrDefault(c => !ReferenceEquals(c.ProcessController, processController));

				if (lastContainerOfCurrentProcess == null)
				{
					return;
				}

				GoBackTo(lastContainerOfCurrentProcess.Id);
			}
		}

		/// <summary>
		/// A later registration for the same key replaces the earlier type.
		/// </summary>
		public void RegisterPage(string pageKey, Type containerType)
		{
			lock (_containerTypesByKey)
			{
				if (_containerTypesByKey.ContainsKey(pageKey))
				{
					_containerTypesByKey[pageKey] = containerType;
				}
				else
				{
					_containerTypesByKey.Add(pageKey, containerType);
				}
			}
		}

		#endregion

		private enum NavigationBackAction
		{
			NotHandled = 0,
			HandledByNavigationService = 1,
			HandledByViewModel = 2,
			BlockedByController = 3,
			BlockedByViewModel = 4
		}

		/// <summary>
		/// IsBlocked is true only for the two Blocked values; callers treat a handled result as not
		/// blocked and keep going.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private sealed class NavigationBackResult
		{
			public NavigationBackResult(NavigationBackAction action)
			{
				Action = action;
			}

			public NavigationBackAction Action { get; }

			public bool IsBlocked => Action == NavigationBackAction.BlockedByController || Action == NavigationBackAction.BlockedByViewModel;
		}
	}
}
