/*
 * Receives scan results broadcast with ReceiverIntentAction and forwards the barcode only when the
 * scan state reads ok; MainActivity registers it and, on a device whose model equals TriggerModel,
 * also sends TriggerIntentAction.
 */
using Android.Content;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class NewlandBarcodeScanReceiver : BarcodeScanReceiver
    {
        public const string ReceiverIntentAction = "nlscan.action.SCANNER_RESULT";
        public const string TriggerIntentAction = "nlscan.action.SCANNER_TRIG";
        public const string TriggerModel = "MT65";

        private const string ReceiverIntentStatusExtra = "SCAN_STATE";
        private const string ReceiverIntentBarcodeExtra = "SCAN_BARCODE1";

        public NewlandBarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
            : base(logger, applicationController)
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent == null || intent.Action == null || intent.Extras == null)
            {
                return;
            }

            if (intent.Action.Equals(ReceiverIntentAction) && intent.Extras.ContainsKey(ReceiverIntentBarcodeExtra))
            {
                string status;
                // The state is read from SCAN_STATE or, if that is absent, from EXTRA_SCAN_STATE;
                // an intent carrying neither is dropped even when it has a barcode.
                if (intent.Extras.ContainsKey(ReceiverIntentStatusExtra))
                {
                    status = intent.GetStringExtra(ReceiverIntentStatusExtra);
                }
                else if (intent.Extras.ContainsKey("EXTRA_SCAN_STATE"))
                {
                    // fallback
                    status = intent.GetStringExtra("EXTRA_SCAN_STATE");
                }
                else
                {
                    return;
                }

                // The match is exact and case-sensitive: "ok" forwards SCAN_BARCODE1, while "OK",
                // "fail" or a null state forward nothing.
                if (status?.Equals("ok") == true)
                {
                    var barcode = intent.GetStringExtra(ReceiverIntentBarcodeExtra);
                    OnBarcodeReceived(barcode);
                }
            }
        }
    }
}
