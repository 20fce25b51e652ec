/*
 * Builds and drives the shared app runtime for one platform host. The constructor takes the
 * service provider from the consumer, registers that provider with itself, lets the consumer and
 * then this class register services, subscribes to mobile server changes, resolves the application
 * controller, and has the consumer register its pages with the navigation service. Lifecycle calls
 * from the host then flow through here: start sets the culture, starts Bluetooth through the
 * culture hook, resolves the authorization controller and starts the application controller. Sleep
 * and resume forward to the controller, the authorization domain and Bluetooth, and disposal
 * unsubscribes and disposes the authorization controller.
 */
using System;
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Domain;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;

namespace CYLATRO.MobileApp.Shared.Core
{
	public class MobileClient : IDisposable
	{
		/// <summary>
		/// Kept only so StopObservingCurrentMobileServer unsubscribes from the same settings
		/// instance it subscribed to.
		/// </summary>
		private ISettingsData _settingsData;

		public MobileClient(IMobileClientConsumer consumer)
		{
			Consumer = consumer ?? throw new ArgumentNullException(nameof(consumer));

			// Initialize runs inside the constructor, so overrides of RegisterServices,
			// StartObservingCurrentMobileServer and OnCurrentMobileServerChanged run before a
			// derived class's constructor body.
			Initialize();
		}

		~MobileClient()
		{
			// The finalizer path leaves the service provider and the settings event alone, as
			// Dispose(bool) only touches them when disposing.
			Dispose(false);
		}

		#region Properties

		protected IMobileClientConsumer Consumer { get; }
		protected IServiceProvider ServiceProvider { get; private set; }
		protected IApplicationController Controller { get; private set; }

		#endregion

		#region Public Methods

		public virtual void OnStart()
		{
			ServiceProvider.GetInstance<ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(OnStart));

			// Culture must be set up before OnCultureInfoInitialized, which by default starts the
			// Bluetooth service.
			InitializeCultureInfo();

			OnCultureInfoInitialized();

			// Create and initialize the authorization controller
			ServiceProvider.GetInstance<IAuthorizationController>();

			// Start application controller
			Controller.Start();
		}

		public virtual void OnSleep()
		{
			Controller.Sleep();

			// The null-conditional call skips the authorization domain when none is returned.
			ServiceProvider.GetInstanceOrNull<IAuthorizationDomain>()?.OnSleep();
			SleepBluetoothService();
		}

		public virtual void OnResume()
		{
			Controller.Resume();

			ServiceProvider.GetInstanceOrNull<IAuthorizationDomain>()?.OnResume();
			ResumeBluetoothService();
		}

		public virtual void Stop()
		{
			Controller.Stop();
		}

		public void HandleCrashOnLastRun(CrashInformation crashInformation)
		{
			Controller.HandleCrashOnLastRun(crashInformation);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Hook that runs after the culture is initialized in OnStart; an override that does not
		/// call the base skips starting Bluetooth.
		/// </summary>
		protected virtual void OnCultureInfoInitialized()
		{
			StartBluetoothService();
		}

		#endregion

		protected virtual void RegisterServices()
		{
			// The culture is read once here, so the wrapper holds the UI culture current at
			// registration time, not at first resolution.
			var locale = CultureInfo.CurrentUICulture;
			ServiceProvider.RegisterSingleton<ICultureInfoWrapper>(() => new CultureInfoWrapper(locale));
			ServiceProvider.RegisterSingleton<IDateTimeFormatter, DateTimeFormatter>();
			ServiceProvider.RegisterSingleton<IDateTimeParser, DateTimeParser>();

			ServiceProvider.RegisterSingleton<ProcessControllerFactory>();
			ServiceProvider.RegisterSingleton<IDomainModelFactory, DomainModelFactory>();
			ServiceProvider.RegisterSingleton<IViewModelFactory, ViewModelFactory>();

			ServiceProvider.RegisterSingleton<INavigationService, NavigationService>();
			ServiceProvider.RegisterSingleton<IAnalyticsService, AnalyticsService>();
			ServiceProvider.RegisterSingleton<IPopupService, PopupService>();
			ServiceProvider.RegisterSingleton<IAlertService, AlertService>();
			ServiceProvider.RegisterSingleton<IActionSheetService, ActionSheetService>();
			ServiceProvider.RegisterSingleton<IProgressService, ProgressService>();
			ServiceProvider.RegisterSingleton<IBaseViewModelParams, BaseViewModelParams>();
			ServiceProvider.RegisterSingleton<IInternationalizationService, InternationalizationService>();

			// The consumer registers its services first in Initialize, so a date provider it
			// supplied is kept and this default is added only when none exists.
			if (!ServiceProvider.IsRegistered<ICurrentDateProvider>())
			{
				ServiceProvider.RegisterSingleton<ICurrentDateProvider, CurrentDateProvider>();
			}
		}

		/// <summary>
		/// Subscribes only when settings data can be resolved; otherwise nothing is stored and
		/// stopping does nothing.
		/// </summary>
		protected virtual void StartObservingCurrentMobileServer()
		{
			var settingsData = ServiceProvider.GetInstanceOrNull<ISettingsData>();
			if (settingsData != null)
			{
				_settingsData = settingsData;
				settingsData.OnCurrentMobileServerChanged += OnCurrentMobileServerChanged;
			}
		}

		protected virtual void StopObservingCurrentMobileServer()
		{
			if (_settingsData != null)
			{
				_settingsData.OnCurrentMobileServerChanged -= OnCurrentMobileServerChanged;
			}
		}

		/// <summary>
		/// Empty hook; Initialize calls it once straight after subscribing, so an override also
		/// runs at startup and not only on a change.
		/// </summary>
		protected virtual void OnCurrentMobileServerChanged()
		{
		}

		/// <summary>
		/// Called with false from the finalizer, in which case nothing is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				StopObservingCurrentMobileServer();
				// The null-conditional operators let disposal proceed when no provider or no
				// authorization controller is present.
				ServiceProvider?.GetInstanceOrNull<IAuthorizationController>()?.Dispose();
			}
		}

		private void Initialize()
		{
			ServiceProvider = Consumer.GetServiceProvider();

			// Makes the provider resolvable as a dependency; the lambda reads the property each
			// time it is resolved.
			ServiceProvider.Register(() => ServiceProvider);

			// The consumer registers before the defaults, which lets the default registration step
			// see what the consumer already added.
			Consumer.RegisterServices();
			RegisterServices();

			StartObservingCurrentMobileServer();
			OnCurrentMobileServerChanged();

			// Resolved only after all registrations so its dependencies are available.
			Controller = ServiceProvider.GetInstance<IApplicationController>();

			var navigationService = ServiceProvider.GetInstance<INavigationService>();
			// Pages are registered here, before OnStart can start the controller and navigate.
			Consumer.RegisterPages(navigationService);
		}

		private void StartBluetoothService()
		{
			ServiceProvider.GetInstance<ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(StartBluetoothService));

			var bluetoothService = ServiceProvider.GetInstance<IBluetoothControllerService>();
			bluetoothService?.Start();
		}

		/// <summary>
		/// Unlike start and resume, sleep resolves the logger and Bluetooth service with the OrNull
		/// lookups.
		/// </summary>
		private void SleepBluetoothService()
		{
			ServiceProvider.GetInstanceOrNull<ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(SleepBluetoothService));

			var bluetoothService = ServiceProvider.GetInstanceOrNull<IBluetoothControllerService>();
			bluetoothService?.Sleep();
		}

		private void ResumeBluetoothService()
		{
			ServiceProvider.GetInstance<ILogger>()?.Log("{0}.{1}", nameof(MobileClient), nameof(ResumeBluetoothService));

			var bluetoothService = ServiceProvider.GetInstance<IBluetoothControllerService>();
			bluetoothService?.Resume();
		}

		private void InitializeCultureInfo()
		{
			var internationalizationService = ServiceProvider.GetInstanceOrNull<IInternationalizationService>();
			internationalizationService?.InitializeFromPlatform();
		}
	}
}
