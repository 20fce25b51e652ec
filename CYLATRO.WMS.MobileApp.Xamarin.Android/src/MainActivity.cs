/*
 * Launcher activity that hosts App: it records itself as the current main activity for other
 * services, loads the app, then acts on how it was started, passing a shared file's text to
 * IShareService or a view URL to the application controller. It also hands
 * ZebraBarcodeScanReceiver to EMDK as listener. When the base class registers and unregisters
 * broadcast receivers, it wires up the barcode receivers, starting and stopping the Zebra scanner
 * with them, and image caches are cleared alongside the base caches.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.App;
using FFImageLoading;
using FFImageLoading.Forms.Platform;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service;
using Plugin.CurrentActivity;
using System;
using AndroidApplication = Android.App.Application;
using Symbol.XamarinEMDK;
using ZXing.Net.Mobile.Forms.Android;
using IApplicationController = CYLATRO.MobileApp.Shared.Core.IApplicationController;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    /// <summary>
    /// The listed configuration changes do not recreate the activity; one intent filter accepts
    /// sends of paths matching *.cylatro, the other accepts views of the custom URL scheme.
    /// </summary>
    [Activity(
        Label = "CYLATRO-WMS Mobile",
        Theme = "@style/MainTheme",
        MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.Keyboard | ConfigChanges.UiMode)]
    [IntentFilter(new[] { Intent.ActionSend }, Categories = new[] { Intent.CategoryDefault }, DataPathPattern = "*.cylatro")]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "cylatro-wms-mobile-1.6")]
    public class MainActivity : CYLATRO.MobileApp.Shared.Xamarin.Android.MainActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate so that anything reading CurrentMainActivity during base
            // initialization, such as KeyboardVisibilityChanger or ProgressPresenter, finds this
            // activity.
            MainApplication.Instance.CurrentMainActivity = this;
            base.OnCreate(savedInstanceState);

            LoadApplication(new App());

            var intent = Intent;
            if (intent != null)
            {
                if (Intent.ActionSend.Equals(intent.Action))
                {
                    var imageUri = intent.GetParcelableExtraCompat<global::Android.Net.Uri>(Intent.ExtraStream);
                    if (imageUri != null)
                    {
                        // The shared stream is read line by line and rejoined with '\n' after each
                        // line, so "a\r\nb" arrives as "a\nb\n"; the whole file is held in memory
                        // as one string.
                        var bufferedReader = new Java.IO.BufferedReader(new Java.IO.InputStreamReader(AndroidApplication.Context.ContentResolver?.OpenInputStream(imageUri)));
                        var builder = new Java.Lang.StringBuilder();

                        while (bufferedReader.ReadLine() is { } line)
                            builder.Append(line).Append('\n');

                        var fileName = imageUri.LastPathSegment;
                        ServiceProvider.GetInstanceOrNull<IShareService>()?.ReceiveSharedContent(fileName, builder.ToString());
                    }
                }
                else if (Intent.ActionView.Equals(intent.Action))
                {
                    var app = intent.Data;
                    if (app != null)
                    {
                        var uriData = app.ToString();
                        if (uriData != null)
                        {
                            // The intent's full data URI is parsed into a System.Uri; the
                            // controller is fetched with GetInstanceOrNull, so nothing happens if
                            // it is not registered.
                            ServiceProvider.GetInstanceOrNull<IApplicationController>()
                                ?.HandleOpenUrl(new Uri(uriData));
                        }
                    }
                }
            }

            try
            {
                // GetEMDKManager reports back through the listener's OnOpened, which is when the
                // Zebra receiver gets its manager and initialises the scanner; any exception here
                // is swallowed so activity creation continues.
                EMDKManager.GetEMDKManager(AndroidApplication.Context, ServiceProvider.GetInstance<ZebraBarcodeScanReceiver>());
            }
            catch (Exception)
            {
                // ignore
            }
        }

        protected override void OnDestroy()
        {
            // Cleared so that KeyboardVisibilityChanger and ProgressPresenter find no activity and
            // return early.
            MainApplication.Instance.CurrentMainActivity = null;
            base.OnDestroy();
        }

        protected override void InitExtensions(Bundle savedInstanceState)
        {
            base.InitExtensions(savedInstanceState);
            CachedImageRenderer.Init(true);
            Platform.Init();
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
        }

        protected override void ClearCaches()
        {
            base.ClearCaches();
            // Both the FFImageLoading memory cache and the app's IImageProvider cache are dropped;
            // the provider is optional.
            ImageService.Instance.InvalidateMemoryCache();
            ServiceProvider.GetInstanceOrNull<IImageProvider>()?.ClearCache();
        }

        protected override void RegisterBroadcastReceivers()
        {
            base.RegisterBroadcastReceivers();

            RegisterBarcodeReceiver();
        }

        protected override void UnregisterBroadcastReceivers()
        {
            base.UnregisterBroadcastReceivers();

            UnregisterBarcodeReceiver();
        }

        private void RegisterBarcodeReceiver()
        {
            // UnregisterReceiver needs the very object that was registered, so these lookups must
            // return the same instance here and in UnregisterBarcodeReceiver.
            var defaultBarcodeReceiver = ServiceProvider.GetInstance<DefaultBarcodeScanReceiver>();
            if (defaultBarcodeReceiver != null)
            {
                this.RegisterReceiverCompat(defaultBarcodeReceiver, new IntentFilter(DefaultBarcodeScanReceiver.IntentAction), true);
            }
            
            var newlandBarcodeReceiver = ServiceProvider.GetInstance<NewlandBarcodeScanReceiver>();
            if (newlandBarcodeReceiver != null)
            {
                this.RegisterReceiverCompat(newlandBarcodeReceiver, new IntentFilter(NewlandBarcodeScanReceiver.ReceiverIntentAction), true);
            }

            // InitBarcodeScanner returns at once until EMDK has called OnOpened, which initialises
            // the scanner on its own.
            ServiceProvider.GetInstance<ZebraBarcodeScanReceiver>()?.InitBarcodeScanner();

            var model = global::Android.OS.Build.Model;
            // On a device whose Build.Model equals TriggerModel, the trigger broadcast is sent
            // after the receivers are in place.
            if (model?.Equals(NewlandBarcodeScanReceiver.TriggerModel) == true)
            {
                SendBroadcast(new Intent(NewlandBarcodeScanReceiver.TriggerIntentAction));
            }
        }

        private void UnregisterBarcodeReceiver()
        {
            var defaultBarcodeReceiver = ServiceProvider.GetInstance<DefaultBarcodeScanReceiver>();
            if (defaultBarcodeReceiver != null)
            {
                UnregisterReceiver(defaultBarcodeReceiver);
            }

            var newlandBarcodeReceiver = ServiceProvider.GetInstance<NewlandBarcodeScanReceiver>();
            if (newlandBarcodeReceiver != null)
            {
                UnregisterReceiver(newlandBarcodeReceiver);
            }

            // Also releases the Zebra scanner and hands the barcode feature back to EMDK.
            ServiceProvider.GetInstance<ZebraBarcodeScanReceiver>()?.DeinitBarcodeScanner();
        }

        private void LogConfigurationDelta(Configuration configuration, Configuration newConfig)
        {
            // Diff returns a bitmask of the changed fields. For example, a rotation sets
            // Orientation and ScreenSize and logs something like "Configuration changed:
            // 360x640|Portrait", keyboard changes log the three keyboard fields, and UI mode
            // changes log the mode.
            var diff = configuration.Diff(newConfig);
            var c = newConfig;
            if ((diff & ConfigChanges.Orientation) != 0 || (diff & ConfigChanges.ScreenSize) != 0)
            {
                ServiceProvider.GetInstanceOrNull<ILogger>()?.Log("{0}: {1}x{2}|{3}", "Configuration changed", c.ScreenWidthDp, c.ScreenHeightDp, c.Orientation);
            }

            if ((diff & ConfigChanges.Keyboard) != 0 || (diff & ConfigChanges.KeyboardHidden) != 0)
            {
                ServiceProvider.GetInstanceOrNull<ILogger>()?.Log("{0}: {1}|{2}|{3}", "Configuration changed", c.Keyboard, c.KeyboardHidden, c.HardKeyboardHidden);
            }

            if ((diff & ConfigChanges.UiMode) != 0)
            {
                ServiceProvider.GetInstanceOrNull<ILogger>()?.Log("{0}: {1}", "Configuration changed", c.UiMode);
            }
        }
    }
}
