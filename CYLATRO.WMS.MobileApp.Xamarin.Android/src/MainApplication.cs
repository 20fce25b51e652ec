/*
 * Application class that builds the service registry: on top of the base registrations it adds the
 * Android implementations of the app's services, one NLogManager shared by ILogManager and
 * ILogger, and the three barcode receivers, which MainActivity resolves by concrete type.
 */
using Android.App;
using Android.Runtime;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Xamarin;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    [Application(Debuggable = false)]
    public class MainApplication : CYLATRO.MobileApp.Shared.Xamarin.Android.MainApplication
    {
        /// <summary>
        /// The (nint, JniHandleOwnership) constructor is the one the Android runtime uses to create
        /// the managed Application for its Java peer.
        /// </summary>
        public MainApplication(nint javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override IServiceProvider RegisterServices()
        {
            IServiceProvider serviceProvider = base.RegisterServices();

            // services
            serviceProvider.Register<ITextBroadcaster, TextBroadcaster>();
            serviceProvider.Register<ITextToSpeechBroadcaster, TextToSpeechBroadcaster>();
            serviceProvider.Register<ISoundPlayer, SoundPlayer>();
            serviceProvider.Register<IProgressPresenter, ProgressPresenter>();
            serviceProvider.Register<IStorage, Storage>();
            serviceProvider.Register<IPackageManagePresenter, PackageManagePresenter>();

            // log
            var logManager = new NLogManager("wms.log");
            // The single NLogManager writing wms.log is created up front and captured by both
            // factories, so every ILogger comes from that same manager.
            serviceProvider.Register<ILogManager>(() => logManager);
            serviceProvider.Register<ILogger>(() => logManager.GetLog(""));

            // misc
            serviceProvider.Register<IApplicationInfo, ApplicationInfo>();
            serviceProvider.Register<IKeyboardVisibilityChanger, KeyboardVisibilityChanger>();
            serviceProvider.Register<DefaultBarcodeScanReceiver>();
            serviceProvider.Register<NewlandBarcodeScanReceiver>();
            serviceProvider.Register<IScreenshotService, ScreenshotService>();
            serviceProvider.Register<IVibrationService, VibrationService>();
            serviceProvider.Register<ZebraBarcodeScanReceiver>();
            return serviceProvider;
        }
    }
}
