/*
 * Extends the shared process-controller parameters and base class with WMS-specific services.
 * ProcessControllerParams passes the shared services to its base and rejects null for each of the
 * eight services it adds. ProcessController copies them from the parameters into properties for
 * its subclasses, so every process built from one parameters object gets the same
 * permanent-inventory and AutoStore controller instances. It also lets an AutoStore process veto
 * termination, and it turns a root flag into the shared navigation option.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Null checks for the WMS-specific services happen only here, not in ProcessController.
    /// </summary>
    public class ProcessControllerParams : CYLATRO.MobileApp.Shared.Core.ProcessControllerParams, IProcessControllerParams
    {
        /// <summary>
        /// The shared services, including the quantity formatter, go to the base parameters. The
        /// remaining eight are checked and stored in this constructor.
        /// </summary>
        public ProcessControllerParams(IViewModelFactory viewModelFactory, IDomainModelFactory domainModelFactory, INavigationService navigationService,
            IPopupService popupNavigationService, ILocalizationProvider localizationProvider, ITextBroadcastService textBroadcastService,
            IAlertService alertService, IExceptionHandler exceptionHandler, IProgressService progressService, IActionSheetService actionSheetService,
            CYLATRO.MobileApp.Shared.Core.Logging.ILogger logger, IAuthorizationDomain authorizationDomain, ITextToSpeechFormatter textToSpeechFormatter, ISettingsData settingsData,
            IApplicationController applicationController, IAutoStoreController autoStoreController, IPermanentInventurController permanentInventurController, IUserState userState,
            ISoundPlayService soundPlayService, IMengeFormatter mengeFormatter)
            : base(viewModelFactory, domainModelFactory, navigationService, popupNavigationService, localizationProvider, textBroadcastService, alertService,
                   exceptionHandler, progressService, actionSheetService, logger, mengeFormatter)
        {
            AuthorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));
            TextToSpeechFormatter = textToSpeechFormatter ?? throw new ArgumentNullException(nameof(textToSpeechFormatter));
            SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
            ApplicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
            AutoStoreController = autoStoreController ?? throw new ArgumentNullException(nameof(autoStoreController));
            PermanentInventurController = permanentInventurController ?? throw new ArgumentNullException(nameof(permanentInventurController));
            UserState = userState ?? throw new ArgumentNullException(nameof(userState));
            SoundPlayService = soundPlayService ?? throw new ArgumentNullException(nameof(soundPlayService));
        }

        public ITextToSpeechFormatter TextToSpeechFormatter { get; }

        public ISettingsData SettingsData { get; }

        /// <summary>
        /// Applicationsspezifische Dinge
        /// Ermöglicht ein interaktion mit dem Applications Host.
        /// </summary>
        public IApplicationController ApplicationController { get; }

        /// <summary>
        /// Autostore-Controller-Service
        /// </summary>
        public IAutoStoreController AutoStoreController { get; }

        public IAuthorizationDomain AuthorizationDomain { get; }

        public IPermanentInventurController PermanentInventurController { get; }

        public IUserState UserState { get; }

        public ISoundPlayService SoundPlayService { get; }
    }

    /// <summary>
    /// Subclasses receive their dependencies through protected properties filled once in the
    /// constructor; none of them is reassigned afterwards.
    /// </summary>
    public abstract class ProcessController : CYLATRO.MobileApp.Shared.Core.ProcessController
    {
        private IAuthorizationDomain _authorizationDomain;

        /// <summary>
        /// Values are copied as given, without null checks, so a parameters implementation other
        /// than ProcessControllerParams can pass nulls through.
        /// </summary>
        protected ProcessController(IProcessControllerParams parameters) : base(parameters)
        {
            _authorizationDomain = parameters.AuthorizationDomain;
            TextToSpeechFormatter = parameters.TextToSpeechFormatter;
            SettingsData = parameters.SettingsData;
            ApplicationController = parameters.ApplicationController;
            AutoStoreController = parameters.AutoStoreController;
            PermanentInventurController = parameters.PermanentInventurController;
            UserState = parameters.UserState;
            SoundPlayService = parameters.SoundPlayService;
        }

        /// <summary>
        /// Verwaltet alle AutoStore-Aktionen bezüglich des Process
        /// </summary>
        public IAutoStoreController AutoStoreController { get; }

        /// <summary>
        /// Backed by a private field assigned only in the constructor, which IsWmsLager reads
        /// directly.
        /// </summary>
        protected IAuthorizationDomain AuthorizationDomain => _authorizationDomain;

        protected ITextToSpeechFormatter TextToSpeechFormatter { get; }

        protected ISettingsData SettingsData { get; }

        /// <summary>
        /// Ermöglicht ein interaktion mit dem Applications Host.
        /// </summary>
        protected IApplicationController ApplicationController { get; }

        protected IPermanentInventurController PermanentInventurController { get; }

        protected IUserState UserState { get; }

        protected ISoundPlayService SoundPlayService { get; }

        /// <summary>
        /// Defaults to true when the authorization domain, user state or options are missing.
        /// Example: with no logged-in user state, the property reports true.
        /// </summary>
        protected bool IsWmsLager => _authorizationDomain?.UserState?.Options?.IsWmsLager ?? true;

        /// <summary>
        /// Only processes implementing IAutoStoreProcess consult their AutoStore controller. Every
        /// other process can always terminate as far as this override is concerned.
        /// </summary>
        public override bool CanTerminate()
        {
            if (this is IAutoStoreProcess process
                && !process.AutoStoreController.CanTerminate())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Without root the page is pushed instead of replacing the root page;
        /// insertAfterPageId is handed to the base unchanged.
        /// </summary>
        protected Guid NavigateTo(string pageKey, BaseViewModel viewModel, bool root = false, Guid? insertAfterPageId = null)
        {
            return base.NavigateTo(pageKey, viewModel, root ? NavigationOptions.SetRoot : NavigationOptions.Push, insertAfterPageId);
        }
    }
}
