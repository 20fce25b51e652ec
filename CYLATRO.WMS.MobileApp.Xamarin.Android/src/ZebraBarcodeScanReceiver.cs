/*
 * Drives the built-in imager through EMDK: MainActivity passes this object to
 * EMDKManager.GetEMDKManager, EMDK calls OnOpened with the manager, and InitBarcodeScanner then
 * takes the InternalImager1 scanner, subscribes to its events and enables it. Each Idle status
 * re-arms a read, and each data event forwards every scanned string to the application controller
 * as Bluetooth input. MainActivity's receiver registration also calls InitBarcodeScanner and
 * DeinitBarcodeScanner, and both do nothing until a manager is present.
 */
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Core;
using System;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    public class ZebraBarcodeScanReceiver : Java.Lang.Object, EMDKManager.IEMDKListener
    {
        private readonly ILogger _logger;
        private readonly IApplicationController _applicationController;
        /// <summary>
        /// Both stay null until OnOpened supplies the manager and InitBarcodeScanner gets a device;
        /// the methods below check them before use.
        /// </summary>
        private Scanner _scanner;
        private EMDKManager _emdkManager;

        public ZebraBarcodeScanReceiver(ILogger logger, IApplicationController applicationController)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _applicationController = applicationController ?? throw new ArgumentNullException(nameof(applicationController));
        }

        public void InitBarcodeScanner()
        {
            if (_emdkManager == null)
            {
                return;
            }

            try
            {
                // Any failure while getting the feature or the device, or while enabling it, is
                // logged rather than thrown, so MainActivity's setup carries on.
                var barcodeManager = (BarcodeManager)_emdkManager.GetInstance(EMDKManager.FEATURE_TYPE.Barcode);

                _scanner = barcodeManager.GetDevice(BarcodeManager.DeviceIdentifier.InternalImager1);
                _scanner.Data += ScannerOnData;
                _scanner.Status += ScannerOnStatus;

                if (!_scanner.IsEnabled)
                {
                    _scanner.Enable();
                }
            }
            catch (Exception e)
            {
                _logger.Log(e, nameof(ZebraBarcodeScanReceiver) + "#" + nameof(InitBarcodeScanner));
            }
        }

        public void DeinitBarcodeScanner()
        {
            if (_emdkManager == null || _scanner == null)
            {
                return;
            }

            try
            {
                // The status handler is detached first so that an Idle status following CancelRead
                // or Disable does not start a new Read on a scanner being released; the data
                // handler is detached last.
                _scanner.Status -= ScannerOnStatus;
                _scanner.CancelRead();
                _scanner.Disable();
                _scanner.Release();
                _scanner.Data -= ScannerOnData;

                // After the device is released, the barcode feature is handed back to the manager;
                // the manager itself is released only in OnClosed.
                _emdkManager.Release(EMDKManager.FEATURE_TYPE.Barcode);
            }
            catch (Exception e)
            {
                _logger.Log(e, nameof(ZebraBarcodeScanReceiver) + "#" + nameof(DeinitBarcodeScanner));
            }
        }

        private void ScannerOnStatus(object sender, Scanner.StatusEventArgs e)
        {
            if (e.P0 == null || _scanner == null)
            {
                return;
            }

            try
            {
                // When the scanner reports Idle with no read pending, Read is called again, so the
                // scanner keeps waiting for the next scan after each one completes.
                if (e.P0.State == StatusData.ScannerStates.Idle && !_scanner.IsReadPending)
                {
                    _scanner.Read();
                }
            }
            catch (Exception exc)
            {
                _logger.Log(exc, nameof(ZebraBarcodeScanReceiver) + "#" + nameof(ScannerOnStatus));
            }
        }

        private void ScannerOnData(object sender, Scanner.DataEventArgs e)
        {
            if (e.P0 == null)
            {
                return;
            }

            try
            {
                // One data event may carry several results; each is forwarded in order, and
                // OnBarcodeReceived skips any whose Data is null.
                foreach (var scanData in e.P0.GetScanData())
                {
                    OnBarcodeReceived(scanData.Data);
                }
            }
            catch (Exception exc)
            {
                _logger.Log(exc, nameof(ZebraBarcodeScanReceiver) + "#" + nameof(ScannerOnData));
            }
        }

        /// <summary>
        /// Same path as BarcodeScanReceiver.OnBarcodeReceived, since this class derives from
        /// Java.Lang.Object to implement IEMDKListener rather than from that BroadcastReceiver
        /// base.
        /// </summary>
        private void OnBarcodeReceived(string barcode)
        {
            if (barcode == null)
            {
                return;
            }

            _logger.Log("Barcode broadcast: {0}", barcode);
            _applicationController.HandleBluetoothInput(barcode);
        }

        #region IEMDKListener
        public void OnClosed()
        {
            try
            {
                // When EMDK closes, the scanner is torn down before the manager itself is
                // released, and errors are logged.
                DeinitBarcodeScanner();
                _emdkManager.Release();
            }
            catch (Exception e)
            {
                _logger.Log(e, nameof(ZebraBarcodeScanReceiver) + "#" + nameof(OnClosed));
            }
        }

        public void OnOpened(EMDKManager emdkManagerInstance)
        {
            // The manager arrives only here, so the scanner is initialised at this point as well
            // as from MainActivity's receiver registration.
            _emdkManager = emdkManagerInstance;
            InitBarcodeScanner();
        }
        #endregion
    }
}
