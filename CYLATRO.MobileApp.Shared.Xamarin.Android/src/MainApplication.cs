/*
 * Abstract Android application base that publishes itself through a static Instance and registers
 * the Android services in the shared service provider when the process starts, before any activity
 * runs. CurrentMainActivity is not set here; PlatformInternationalization reads it to update the
 * activity's resources.
 */
using Android.Content;
using Android.Runtime;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Service;
using System;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public abstract class MainApplication : global::Android.App.Application
    {
        protected MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public MainActivity CurrentMainActivity { get; set; }
        public static MainApplication Instance { get; private set; }
        
        private IServiceProvider ServiceProvider => Shared.Xamarin.ServiceProvider.Instance;
        
        public override void OnCreate()
        {
            // Instance is set before base.OnCreate, so code that runs during startup can already
            // reach the application.
            Instance = this;

            base.OnCreate();

            RegisterServices();
        }

        /// <summary>
        /// Virtual and returns the provider, so subclasses can call base and then add their own
        /// registrations.
        /// </summary>
        protected virtual IServiceProvider RegisterServices()
        {
            var serviceProvider = this.ServiceProvider;

            // Registered as a factory, so resolving Context always yields the application context,
            // never an activity.
            serviceProvider.Register<Context>(() => this.ApplicationContext);
            serviceProvider.Register<IMainThreadDispatcher, MainThreadDispatcher>();
            serviceProvider.Register<IPlatformInternationalization, PlatformInternationalization>();
            serviceProvider.Register<IBluetoothControllerService, AndroidBluetoothService>();
            serviceProvider.Register<BluetoothStateReceiver>();

            return serviceProvider;
        }
    }
}
