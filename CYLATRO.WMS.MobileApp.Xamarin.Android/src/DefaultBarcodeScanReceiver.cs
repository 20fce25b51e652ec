/*
 * Receives scan results broadcast with IntentAction and forwards the barcode_string extra through
 * the shared BarcodeScanReceiver path; MainActivity registers it with a filter on IntentAction.
 */
using Android.Content;
using Android.Views.InputMethods;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Core;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class DefaultBarcodeScanReceiver : BarcodeScanReceiver
    {
        public const string IntentAction = "jtlwms.action.SCANNER_RESULT";
        private const string IntentBarcodeExtra = "barcode_string";

        public DefaultBarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
            : base(logger, applicationController)
        {
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Intents without an action or without extras are ignored, which also keeps the Equals
            // and ContainsKey calls below from running on null.
            if (intent == null || intent.Action == null || intent.Extras == null)
            {
                return;
            }

            if (!intent.Action.Equals(IntentAction) || !intent.Extras.ContainsKey(IntentBarcodeExtra))
            {
                return;
            }

            var barcode = intent.GetStringExtra(IntentBarcodeExtra);
            OnBarcodeReceived(barcode);
        }
    }
}
