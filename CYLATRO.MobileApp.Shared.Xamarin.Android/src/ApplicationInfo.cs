/*
 * Supplies app and device details on Android: version strings from the package manager, build
 * fields, the secure Android ID, clipboard access and the status bar height. Methods that query
 * the package manager or resources log any exception and return an empty string or zero instead of
 * throwing. The two version methods read the same package info and differ only in format.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Provider;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android.Extensions;
using System;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android
{
    public abstract class ApplicationInfo : XamarinApplicationInfo
    {
        private readonly Context _context;
        private readonly ILogger _logger;

        public ApplicationInfo(Context context, ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        #region Overrides of ApplicationInfoBase

        public override string GetDisplayVersion()
        {
            var result = string.Empty;
            try
            {
                var packageInfo = _context.PackageManager.GetPackageInfoCompat(_context.PackageName);
                // Display form: version name 1.2.3 with version code 45 gives "1.2.3 (45)".
                result = packageInfo.VersionName + " (" + packageInfo.GetLongVersionCodeString() + ")";
            }
            catch (Exception e)
            {
                _logger.Log(e, "{0}", nameof(GetDisplayVersion));
            }

            return result;
        }

        public override string GetTechnicalVersion()
        {
            var result = string.Empty;
            try
            {
                var packageInfo = _context.PackageManager.GetPackageInfoCompat(_context.PackageName);
                result = packageInfo.VersionName + "." + packageInfo.GetLongVersionCodeString();
            }
            catch (Exception e)
            {
                _logger.Log(e, "{0}", nameof(GetTechnicalVersion));
            }

            return result;
        }

        public override string GetPlatform()
        {
            return "Android";
        }

        public override string GetOsVersion()
        {
            // Release string reported by the OS, not the SDK number.
            return global::Android.OS.Build.VERSION.Release;
        }

        public override string GetDeviceInfo()
        {
            var brand = Build.Brand;
            var model = Build.Model;
            var device = Build.Device;
            var display = Build.Display;
            var manufacturer = Build.Manufacturer;
            var product = Build.Product;

            // Six build fields joined by single spaces in this fixed order.
            return $"{brand} {model} {device} {display} {manufacturer} {product}";
        }

        public override void CopyToClipboard(string text)
        {
            // Nothing is copied when the clipboard service is not a ClipboardManager.
            if (_context.GetSystemService("clipboard") is ClipboardManager clipboard)
            {
                // The package name is used as the clip label.
                clipboard.PrimaryClip = ClipData.NewPlainText(_context.PackageName, text);
            }
        }

        public override string GetDeviceName()
        {
            var model = Build.Model;
            return $"{Build.Manufacturer} {model}";
        }

        public override string? GetDeviceIdentifier()
        {
            // Reads through Application.Context rather than the injected context.
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public override float GetStatusBarHeight()
        {
            var result = 0f;

            try
            {
                if (_context.Resources is Resources resources)
                {
                    // Looks up the platform's own "status_bar_height" dimension; an id of 0 means
                    // it was not found, and the result is then 0.
                    var mStatusBarHeightId = resources.GetIdentifier("status_bar_height", "dimen", "android");
                    // GetDimensionPixelSize converts the dimension to whole pixels.
                    result = mStatusBarHeightId > 0 ? resources.GetDimensionPixelSize(mStatusBarHeightId) : 0;
                }
            }
            catch (Exception e)
            {
                _logger.Log(e, "{0}", nameof(GetStatusBarHeight));
            }

            return result;
        }

        #endregion
    }
}
