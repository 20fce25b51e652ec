/*
 * Routes sharing, URL and file-opening requests to the share presenter on the main thread, and
 * imports settings files received from other apps. Each outgoing call is wrapped in the
 * main-thread dispatcher. The async presenter calls are started without awaiting and are handed to
 * FireAndForget with the logger, so callers never see their result or failure.
 * ReceiveSharedContent runs a decode, deserialize and apply sequence, then reports the outcome as
 * a localized success or error broadcast through the text broadcast service.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Service;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ShareService : IShareService
    {
        private readonly ISharePresenter _sharePresenter;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly ILogger _logger;
        private readonly ISettingsData _settingsData;
        private readonly ITextBroadcastService _textBroadcastService;
        private readonly ILocalizationProvider _localizationProvider;

        /// <summary>
        /// All six dependencies are mandatory, and a null for any of them throws
        /// ArgumentNullException immediately.
        /// </summary>
        public ShareService(
            ISharePresenter sharePresenter,
            IMainThreadDispatcher mainThreadDispatcher,
            ILogger logger,
            ISettingsData settingsData,
            ITextBroadcastService textBroadcastService,
            ILocalizationProvider localizationProvider
            )
        {
            _sharePresenter = sharePresenter ?? throw new ArgumentNullException(nameof(sharePresenter));
            _mainThreadDispatcher = mainThreadDispatcher ?? throw new ArgumentNullException(nameof(mainThreadDispatcher));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _settingsData = settingsData ?? throw new System.ArgumentNullException(nameof(settingsData));
            _textBroadcastService = textBroadcastService ?? throw new ArgumentNullException(nameof(textBroadcastService));
            _localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
        }

        /// <summary>
        /// The method returns as soon as the dispatcher has taken the work. Completion and errors
        /// of the share task are not reported back to the caller.
        /// </summary>
        public void ShareText(string text)
        {
            _mainThreadDispatcher.Invoke(() =>
            {
                _sharePresenter.ShareTextAsync(text).FireAndForget(_logger);
            });
        }

        public void ShareTextAsFile(string text, string filename)
        {
            _mainThreadDispatcher.Invoke(() =>
            {
                _sharePresenter.ShareTextAsFileAsync(text, filename).FireAndForget(_logger);
            });
        }

        public void ShareFile(string path)
        {
            _mainThreadDispatcher.Invoke(() =>
            {
                _sharePresenter.ShareFileAsync(path).FireAndForget(_logger);
            });
        }

        /// <summary>
        /// Unlike the other members, this calls a synchronous presenter method, so nothing is
        /// passed to FireAndForget.
        /// </summary>
        public void OpenUrl(string uriString)
        {
            _mainThreadDispatcher.Invoke(() =>
            {
                _sharePresenter.OpenUrl(uriString);
            });
        }

        /// <summary>
        /// The fixed privacy-notice address goes through OpenUrl, so it is dispatched to the main
        /// thread like any other URL.
        /// </summary>
        public void OpenPrivacyNoticeUrl()
        {
            OpenUrl("https://www.vendor.example/datenschutz#wms-mobile");
        }

        /// <summary>
        /// The byte array, file name and extension are passed through unchanged; building the final
        /// file name is left to the presenter.
        /// </summary>
        public void OpenFile(byte[] byteArray, string fileName, string extension)
        {
            _mainThreadDispatcher.Invoke(() =>
            {
                _sharePresenter.OpenFileAsync(byteArray, fileName, extension).FireAndForget(_logger);
            });
        }

        /// <summary>
        /// Only names that start with "settings" and end with ".cylatro" are imported; any other
        /// shared content is silently ignored. A null fileName throws before the check.
        /// </summary>
        public void ReceiveSharedContent(string fileName, string fileContent)
        {
            if (fileName.StartsWith("settings") && fileName.EndsWith(".cylatro"))
            {
                Dictionary<string, object> dictionary;
                try
                {
                    // The content must be Base64. A null fileContent throws ArgumentNullException
                    // and invalid Base64 throws FormatException, and both land in the catch below.
                    var fileData = Convert.FromBase64String(fileContent);

                    // The decoded bytes are read as UTF-8 JSON and must form an object. Newtonsoft
                    // then keeps nested objects and arrays as JToken values inside the dictionary.
                    dictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(fileData));
                    // The settings are applied before the success message, so the message appears
                    // only after SetAllSettings has returned without throwing.
                    _settingsData.SetAllSettings(dictionary);
                    _textBroadcastService.Broadcast(TextBroadcastType.Success, _localizationProvider.Localize("ShareService_ImportSettings_Success"));
                }
                catch (Exception e)
                {
                    // Any exception from decoding, deserializing or applying is reduced to one
                    // localized error message for the user. The full exception goes only to the
                    // log.
                    _textBroadcastService.Broadcast(
                        TextBroadcastType.Error,
                        _localizationProvider.Localize("ShareService_ImportSettings_Error")
                        );

                    _logger.Log(e, "TransferSettingsViewModel");
                    return;
                }
            }
        }
    }
}
