/*
 * Common base for broadcast-driven barcode receivers: each subclass checks its own intent in
 * OnReceive and hands the extracted text to OnBarcodeReceived, which logs it and passes it to the
 * application controller as if it were Bluetooth scanner input.
 */
using Android.Content;
using Android.Runtime;
using Android.Views.InputMethods;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Xamarin.Android;
using CYLATRO.WMS.MobileApp.Core;
using System;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public abstract class BarcodeScanReceiver : BroadcastReceiver
    {
        private readonly ILogger _logger;
        private readonly IApplicationController _applicationController;

        protected BarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
        }

        protected void OnBarcodeReceived(string barcode)
        {
            // A missing extra yields null here, and such scans are dropped without being logged.
            if (barcode == null)
            {
                return;
            }

            _logger.Log("Barcode broadcast: {0}", barcode);
            _applicationController.HandleBluetoothInput(barcode);
        }
    }
}
