/*
 * Android-specific application info: it extends the shared ApplicationInfo with a clipboard copy
 * and supplies the two values the base class asks for through overrides, the assembly that holds
 * App and the prefix of its embedded resource names.
 */
using Android.Content;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android;
using System;
using System.Reflection;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class ApplicationInfo : CYLATRO.MobileApp.Shared.Xamarin.Android.ApplicationInfo
    {
        private readonly Context _context;

        public ApplicationInfo(Context context, ILogger logger)
            : base(context, logger)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public override void CopyToClipboard(string text)
        {
            // When the clipboard service is missing or is not a ClipboardManager, the copy is
            // skipped without error.
            if (_context.GetSystemService(Context.ClipboardService) is ClipboardManager clipboardManager)
            {
                clipboardManager.PrimaryClip = ClipData.NewPlainText("CYLATRO.WMS.MobileApp", text);
            }
        }

        protected override Assembly GetXamarinAppAssembly()
        {
            return Assembly.GetAssembly(typeof(App));
        }

        protected override string GetEmbeddedResourcePrefix()
        {
            return "CYLATRO.WMS.MobileApp.Xamarin.Resources";
        }
    }
}
