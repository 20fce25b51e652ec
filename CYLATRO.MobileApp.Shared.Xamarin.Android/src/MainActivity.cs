/*
 * Android activity that hosts the Forms UI and connects platform events to the app's shared
 * services. OnCreate initialises Essentials, Popup and Forms, hooks process-wide exception events
 * and the context action mode start event, and registers the Android HTTP and permission services;
 * OnDestroy removes those subscriptions again. OnResume and OnPause work as a pair: they start and
 * stop a one-minute memory logging timer and register and unregister the Bluetooth receiver, so
 * both run only while the activity is in the foreground. Memory pressure callbacks clear caches
 * between two memory snapshots, and configuration changes are diffed against a stored copy of the
 * previous configuration.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Native;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using Rg.Plugins.Popup;
using System;
using System.Threading.Tasks;
using System.Timers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Rg.Plugins.Popup.Popup;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;
using IApplicationController = CYLATRO.MobileApp.Shared.Core.IApplicationController;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected IServiceProvider ServiceProvider => Shared.Xamarin.ServiceProvider.Instance;
        /// <summary>
        /// Copy of the last configuration seen, kept as the baseline for the next diff; null until
        /// the first OnResume or configuration change.
        /// </summary>
        private Configuration _currentConfiguration;
        /// <summary>
        /// Set when the first options menu creation on pre-Nougat devices has been skipped; OnStart
        /// clears it again.
        /// </summary>
        private bool _didSkipOnCreateOptionsMenu;
        /// <summary>
        /// Created on the first resume and then only enabled or disabled, so later resumes reuse
        /// the same timer and its single Elapsed handler.
        /// </summary>
        private Timer _memoryTimer;

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwards the result to Essentials so a pending Permissions.RequestAsync call, such
            // as the one in AndroidPermissionPresenter, can complete.
            global::Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // The menu key toggles the app's own menu and is consumed even when no container
            // presenter is registered.
            if (keyCode == Keycode.Menu)
            {
                var container = ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>();
                container?.ToggleMenu();

                return true;
            }

            // Only the first Back event of a press is offered to the controller, so holding the
            // key does not repeat the back action; a long press goes to OnKeyLongPress instead.
            if (keyCode == Keycode.Back && e != null && e.RepeatCount == 0)
            {
                var controller = ServiceProvider.GetInstanceOrNull<IApplicationController>();

                var handled = controller?.HandleBackButtonPressed();
                // The controller can be missing (null) or may decline (false); either way the key
                // falls through to the default behaviour.
                if (handled != null && handled.Value)
                {
                    return true;
                }
            }

            return base.OnKeyDown(keyCode, e);
        }

        public override bool OnKeyLongPress(Keycode keyCode, KeyEvent e)
        {
            // A long Back press opens or closes the menu instead of navigating back.
            if (keyCode == Keycode.Back)
            {
                var container = ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>();
                container?.ToggleMenu();

                return true;
            }

            return base.OnKeyLongPress(keyCode, e);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            // Below API 24 (N), the first call after each OnStart only sets the flag, and later
            // calls toggle the menu; on N and later every call toggles it. Returning false keeps
            // Android from showing a native options menu.
            if (_didSkipOnCreateOptionsMenu || Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                var container = ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>();
                container?.ToggleMenu();
            }
            else
            {
                _didSkipOnCreateOptionsMenu = true;
            }

            return false;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            // Each prepare call toggles the app menu too, and returning false again hides the
            // native menu.
            var container = ServiceProvider.GetInstanceOrNull<IViewModelContainerPresenter>();
            container?.ToggleMenu();

            return false;
        }

        public override void OnLowMemory()
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log("OnLowMemory");

            // Memory is logged before and after the caches are cleared, so the log shows what
            // clearing freed.
            LogMemoryUsage();

            base.OnLowMemory();

            ClearCaches();

            LogMemoryUsage();
        }

        public override void OnTrimMemory(TrimMemory level)
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"{nameof(OnTrimMemory)} {level}");

            LogMemoryUsage();

            base.OnTrimMemory(level);

            // The same cache clearing runs for every trim level, from mild to critical.
            ClearCaches();

            LogMemoryUsage();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // The stored baseline is only replaced when a non-null configuration arrives.
            if (newConfig == null) return;

            // Without a baseline there is nothing to diff against, so the first change only
            // becomes the new baseline.
            if (_currentConfiguration != null)
            {
                HandleConfigurationDelta(_currentConfiguration, newConfig);
            }

            // A copy is kept, so the next diff compares against the values as they were at this
            // point.
            _currentConfiguration = new Configuration(newConfig);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnCreate));

            // Density is only stored when display metrics exist; IApplicationInfo must be
            // registered, since GetInstance is used here.
            var displayMetrics = Resources?.DisplayMetrics;

            if (displayMetrics != null)
            {
                ServiceProvider.GetInstance<IApplicationInfo>().ScreenDensity = displayMetrics.Density;
            }
            
            // These events are process-wide and hold a reference to this activity, which is why
            // OnDestroy removes the same handlers.
            AppDomain.CurrentDomain.UnhandledException += HandleException;
            TaskScheduler.UnobservedTaskException += HandleException;

            var actionMode = ContextActionModeBase.Instance;
            // The shared context action mode raises OnStart, and the activity answers by starting
            // a native Android action mode.
            actionMode.OnStart += StartActionMode;
            
            // Platform libraries are initialised before the Android services below are registered;
            // subclasses can override InitExtensions to add more.
            InitExtensions(savedInstanceState);

            ServiceProvider.Register<IHttpClientHandlerFactory, AndroidHttpClientHandlerFactory>();
            ServiceProvider.Register<IHttpClientExceptionHandler, AndroidHttpClientExceptionHandler>();
            ServiceProvider.Register<IPermissionPresenter, AndroidPermissionPresenter>();
        }
        
        protected override void OnStart()
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnStart));

            base.OnStart();

            // Reset on every start, so the first options menu creation on pre-Nougat devices is
            // skipped again after the activity returns.
            _didSkipOnCreateOptionsMenu = false;
        }

        protected override void OnResume()
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnResume));

            base.OnResume();

            // Re-reads the current configuration as the baseline for later diffs and logs it.
            InitializeConfiguration();

            StartLoggingMemoryUsage();

            RegisterBroadcastReceivers();
        }

        protected override void OnPause()
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnPause));

            // Timer and receivers are stopped before base.OnPause, the reverse of the order used
            // in OnResume.
            StopLoggingMemoryUsage();

            UnregisterBroadcastReceivers();

            base.OnPause();
        }

        protected override void OnStop()
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnStop));

            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(nameof(OnDestroy));

            base.OnDestroy();

            AppDomain.CurrentDomain.UnhandledException -= HandleException;
            TaskScheduler.UnobservedTaskException -= HandleException;

            var actionMode = ContextActionModeBase.Instance;
            actionMode.OnStart -= StartActionMode;
        }

        protected virtual void InitExtensions(Bundle savedInstanceState)
        {
            global::Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Rg.Plugins.Popup.Popup.Init(this);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
        }

        /// <summary>
        /// Override hook for memory pressure; the default only clears the REST client cache, if one
        /// is registered.
        /// </summary>
        protected virtual void ClearCaches()
        {
            var restClient = ServiceProvider.GetInstanceOrNull<IHttpRestClient>();
            restClient?.ClearCache();
        }

        /// <summary>
        /// Logs only the groups of settings that changed and returns the diff flags, so overrides
        /// can call base and act on them. Turning a phone from portrait to landscape, for example,
        /// sets the Orientation and ScreenSize bits and logs one line such as "Configuration
        /// changed: 800x360|Landscape".
        /// </summary>
        protected virtual ConfigChanges HandleConfigurationDelta(Configuration configuration, Configuration newConfig)
        {
            var diff = configuration.Diff(newConfig);

            var cfg = newConfig;

            if ((diff & ConfigChanges.ScreenSize) != 0 ||
                (diff & ConfigChanges.Orientation) != 0)
            {
                ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Configuration changed: {cfg.ScreenWidthDp}x{cfg.ScreenHeightDp}|{cfg.Orientation}");
            }

            if ((diff & ConfigChanges.Keyboard) != 0 ||
                (diff & ConfigChanges.KeyboardHidden) != 0)
            {
                ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Configuration changed: {cfg.Keyboard}|{cfg.KeyboardHidden}|{cfg.HardKeyboardHidden}");
            }

            if ((diff & ConfigChanges.UiMode) != 0)
            {
                ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"Configuration changed: {cfg.UiMode}");
            }

            return diff;
        }

        /// <summary>
        /// Override hooks called from OnResume and OnPause; subclasses can add receivers of their
        /// own.
        /// </summary>
        protected virtual void RegisterBroadcastReceivers()
        {
            RegisterBluetoothStateReceiver();
        }

        protected virtual void UnregisterBroadcastReceivers()
        {
            UnregisterBluetoothStateReceiver();
        }

        private void HandleException(object sender, EventArgs e)
        {
            // Cast up front so the first case can read the task exception.
            var unobservedTaskExceptionEventArgs = e as UnobservedTaskExceptionEventArgs;

            switch (e)
            {
                case UnobservedTaskExceptionEventArgs _:
                    ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"{nameof(MainActivity)}.{nameof(HandleException)}: {e} {unobservedTaskExceptionEventArgs.Exception}");
                    break;

                case UnhandledExceptionEventArgs ue:
                    // ExceptionObject need not be an Exception; the cast then passes null, and
                    // NLogLogger falls back to logging only the message.
                    ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(ue.ExceptionObject as Exception, $"UnhandledException in {nameof(MainActivity)}.{nameof(HandleException)}: {ue.ExceptionObject}");
                    break;

                default:
                    ServiceProvider.GetInstanceOrNull<ILogger>()?.Log($"{nameof(MainActivity)}.{nameof(HandleException)}: {e}");
                    break;
            }
        }

        private void StartLoggingMemoryUsage()
        {
            // Do it once to log the start
            LogMemoryUsage();

            if (_memoryTimer == null)
            {
                // The interval is 60,000 ms, so memory is logged once a minute while the activity
                // is resumed; System.Timers raises Elapsed on a thread-pool thread, not on the UI
                // thread.
                _memoryTimer = new Timer(1000 * 60);
                _memoryTimer.Elapsed += MemoryTimerTicker;
            }

            // Re-enabling the timer after a pause starts a new full interval.
            _memoryTimer.Enabled = true;
        }

        private void MemoryTimerTicker(object sender, ElapsedEventArgs e)
        {
            LogMemoryUsage();
        }

        private void StopLoggingMemoryUsage()
        {
            if (_memoryTimer != null)
            {
                _memoryTimer.Enabled = false;
            }
        }

        private void InitializeConfiguration()
        {
            if (Resources?.Configuration == null) return;

            _currentConfiguration = new Configuration(Resources.Configuration);
            var cfg = _currentConfiguration;

            var cfgAsString = $"Configuration: {cfg.ScreenWidthDp}x{cfg.ScreenHeightDp}|{cfg.Orientation}|{cfg.Keyboard}|{cfg.KeyboardHidden}|{cfg.HardKeyboardHidden}|{cfg.UiMode}";

            ServiceProvider.GetInstanceOrNull<ILogger>()?.Log(cfgAsString);
        }

        private void LogMemoryUsage()
        {
            Utils.LogMemoryUsage(ServiceProvider.GetInstanceOrNull<ILogger>());
        }

        private void StartActionMode()
        {
            StartActionMode(new ContextActionMode());
        }

        private void RegisterBluetoothStateReceiver()
        {
            var receiver = this.ServiceProvider.GetInstance<BluetoothStateReceiver>();

            // A null receiver means there is nothing to register, so the Bluetooth events are
            // skipped.
            if (receiver == null) return;

            var btStateFilter = new IntentFilter(BluetoothAdapter.ActionStateChanged);
            // One receiver listens for adapter on/off changes, pairing (bond) changes and ACL
            // disconnects; Unregister depends on resolving this same instance again.
            this.RegisterReceiverCompat(receiver, btStateFilter, true);

            var btFilter = new IntentFilter(BluetoothDevice.ActionBondStateChanged);
            this.RegisterReceiverCompat(receiver, btFilter, true);

            var btAclFilter = new IntentFilter(BluetoothDevice.ActionAclDisconnected);
            this.RegisterReceiverCompat(receiver, btAclFilter, true);
        }

        private void UnregisterBluetoothStateReceiver()
        {
            var receiver = this.ServiceProvider.GetInstance<BluetoothStateReceiver>();

            if (receiver == null) return;

            // A single UnregisterReceiver call removes the receiver from all three filters
            // registered in RegisterBluetoothStateReceiver.
            this.UnregisterReceiver(receiver);
        }
    }
}
