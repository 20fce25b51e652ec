/*
 * Backs a settings page that shows a barcode value and saves a screenshot of a given UI element as
 * an image. The save command captures the element through the screenshot service and passes the
 * bytes and two numeric values to storage. It then reports one of three outcomes through the text
 * broadcast service: saved, save failed, or capture failed.
 */
using System;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class BarcodeViewModel : PageViewModel
    {
        private readonly IScreenshotService _screenshotService;

        private readonly IStorage _storage;

        private string _barcodeValue;

        public BarcodeViewModel(
            IPageViewModelParams parameters,
            IScreenshotService screenshotService,
            IStorage storage)
            : base(parameters)
        {
            // Both services are required, and a null argument fails construction at once.
            _screenshotService = screenshotService ?? throw new ArgumentNullException(nameof(screenshotService));
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));

            Title = LocalizationProvider.Localize(nameof(Resource.Settings_Barcode_Title));
            SaveButtonText = LocalizationProvider.Localize(nameof(Resource.Settings_Barcode_SaveButton_Text));

            // The command parameter is passed on as the element to capture. The task is not
            // awaited, so its exceptions go to ExceptionHandler instead of the command caller.
            SaveButtonCommand = CreateCommand(
                o => { SaveBarcodeAsync(o).FireAndForget(ExceptionHandler); },
                nameof(SaveButtonCommand));
        }

        public string SaveButtonText { get; }

        public RelayCommand SaveButtonCommand { get; }

        public string BarcodeValue
        {
            get => _barcodeValue;
            set => Set(ref _barcodeValue, value);
        }

        /// <summary>
        /// The element is whatever the view supplies as the command parameter, and this method
        /// forwards it unchanged to CaptureAsync.
        /// </summary>
        private async Task SaveBarcodeAsync(object element)
        {
            var imageInfo = await _screenshotService.CaptureAsync(element);

            // A null result, a null byte array and a zero-length array all count as a failed
            // capture.
            if (imageInfo?.Item1?.Length > 0)
            {
                // Item2 and Item3 are passed to storage as unsigned values, and storage returns
                // whether the save succeeded.
                var success =
                    await _storage.SaveImageAsync(imageInfo.Item1, (uint)imageInfo.Item2, (uint)imageInfo.Item3);

                if (success)
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Success,
                        LocalizationProvider.Localize(nameof(Resource.Settings_Barcode_SaveBarcode_Success)));
                }
                else
                {
                    TextBroadcastService.Broadcast(TextBroadcastType.Error,
                        LocalizationProvider.Localize(nameof(Resource.Settings_Barcode_SaveImage_Failed)));
                }
            }
            else
            {
                TextBroadcastService.Broadcast(TextBroadcastType.Error,
                    LocalizationProvider.Localize(nameof(Resource.Settings_Barcode_CreateCapture_Failed)));
            }
        }
    }
}
