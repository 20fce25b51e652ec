/*
 * Base for a process controller that owns a domain model, event subscriptions and navigation for
 * its process. All services come from one parameter object. Subclasses implement the
 * create/destroy and register/unregister hooks, which the lifecycle methods call in a fixed order.
 * Start creates the domain model and subscribes, Pause unsubscribes, Resume subscribes again, and
 * Terminate unsubscribes, destroys the model and raises OnTerminated. Finish only raises
 * OnFinished with a result and does not terminate the controller.
 */
using System;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
    public abstract class ProcessController : IProcessController
    {
        public event Action<IProcessController, Object> OnFinished;
        public event Action<IProcessController> OnTerminated;
        
        protected IViewModelFactory ViewModelFactory { get; }
        protected IDomainModelFactory DomainModelFactory { get; }
        protected INavigationService NavigationService { get; }
        protected IPopupService PopupNavigationService { get; }
        protected ILocalizationProvider LocalizationProvider { get; }
        protected ITextBroadcastService TextBroadcastService { get; }
        protected IAlertService AlertService { get; }
        protected IExceptionHandler ExceptionHandler { get; }
        protected IProgressService ProgressService { get; }
        protected IActionSheetService ActionSheetService { get; }
        protected ILogger Logger { get; }
        protected IMengeFormatter MengeFormatter { get; }

        protected ProcessController(IProcessControllerParams parameters)
        {
            // Only the parameter object itself is checked; any service it returns as null is
            // stored as it is.
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            this.ViewModelFactory          = parameters.ViewModelFactory;
            this.DomainModelFactory        = parameters.DomainModelFactory;
            this.NavigationService         = parameters.NavigationService;
            this.ExceptionHandler          = parameters.ExceptionHandler;
            this.LocalizationProvider      = parameters.LocalizationProvider;
            this.TextBroadcastService      = parameters.TextBroadcastService;
            this.AlertService              = parameters.AlertService;
            this.ProgressService           = parameters.ProgressService;
            this.PopupNavigationService    = parameters.PopupNavigationService;
            this.ActionSheetService        = parameters.ActionSheetService;
            this.Logger                    = parameters.Logger;
            this.MengeFormatter            = parameters.MengeFormatter;
        }

        protected Guid NavigateTo(string pageKey, BaseViewModel viewModel, NavigationOptions options = NavigationOptions.Push, Guid? insertAfterPageId = null)
        {
            // Passes this controller along, so the navigation service receives the controller that
            // opened the page.
            return this.NavigationService.NavigateTo(this, pageKey, viewModel, options, insertAfterPageId);
        }

        protected abstract void CreateDomainModel();

        protected abstract void DestroyDomainModel();

        /// <summary>
        /// Start and Resume call this only right after UnRegisterEvents.
        /// </summary>
        protected abstract void RegisterEvents();

        /// <summary>
        /// Start calls this before any RegisterEvents has run, so implementations must cope with
        /// nothing being registered.
        /// </summary>
        protected abstract void UnRegisterEvents();

        public virtual void Start()
        {
            this.CreateDomainModel();

            // Unsubscribing first keeps handlers from being attached twice when Start runs on a
            // controller that is already subscribed.
            this.UnRegisterEvents();
            this.RegisterEvents();
        }

        public virtual void Pause()
        {
            this.UnRegisterEvents();
        }

        public virtual void Resume()
        {
            this.UnRegisterEvents();
            this.RegisterEvents();
        }

        public virtual void Terminate()
        {
            this.UnRegisterEvents();

            // Events are dropped before the domain model is destroyed, so no handler fires against
            // a torn-down model.
            this.DestroyDomainModel();

            this.OnTerminated?.Invoke(this);
        }

        public virtual void Finish(object result)
        {
            OnFinished?.Invoke(this, result);
        }

        /// <summary>
        /// By default every controller may be terminated; overrides can return false instead.
        /// </summary>
        public virtual bool CanTerminate()
        {
            return true;
        }
    }
}
