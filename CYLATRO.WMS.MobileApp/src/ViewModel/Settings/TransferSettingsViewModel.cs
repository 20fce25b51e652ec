/*
 * Exports chosen groups of app settings and imports them again. ConvertSettingsToString builds one
 * JSON object in the reused _settings dictionary, including only the groups whose flag (server,
 * Bluetooth, view, dashboard) is set. The JSON leaves in one of two ways: as plain Base64 text
 * shared as a file, or compressed and Base64-encoded for the barcode display through
 * _settingsDomain. HandleBluetoothInputInMainThread reverses only the compressed form and applies
 * the result with SettingsData.SetAllSettings. AllEnabled sets all four flags at once, and turning
 * any single flag off clears AllEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.MobileApp.Shared.Core.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using System.Data;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class TransferSettingsViewModel : PageViewModel
    {
        private readonly IStorage _storage;
        private readonly ISettingsDomain _settingsDomain;
        private readonly ILogger _logger;
        private readonly IShareService _shareService;
        private readonly IPackageManagerService _packageManagerService;
        /// <summary>
        /// Holds the settings of one export only. Each key may occur once, because Dictionary.Add
        /// throws on a duplicate, and that would abort the export.
        /// </summary>
        private readonly Dictionary<string, dynamic> _settings;
        private bool _serverEnabled;
        private bool _bluetoothEnabled;
        private bool _viewEnabled;
        private bool _dashboardEnabled;
        /// <summary>
        /// The four group flags and AllEnabled start false. This lets the AllEnabled = true in the
        /// constructor register as a change.
        /// </summary>
        private bool _allEnabled;

        public TransferSettingsViewModel(IPageViewModelParams parameters, IStorage storage, ISettingsDomain settingsDomain, ILogger logger, IShareService shareService, IPackageManagerService packageManagerService) : base(parameters)
        {
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
            _settingsDomain = settingsDomain ?? throw new ArgumentNullException(nameof(settingsDomain));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _shareService = shareService ?? throw new ArgumentNullException(nameof(shareService));
            _packageManagerService = packageManagerService ?? throw new ArgumentNullException(nameof(packageManagerService));

            Title = LocalizationProvider.Localize("TransferSettings_Title");

            ExportTitle = LocalizationProvider.Localize("TransferSettings_Export_Title");
            ImportTitle = LocalizationProvider.Localize("TransferSettings_Import_Title");

            ServerTitle = LocalizationProvider.Localize("TransferSettings_Server_Title");
            ServerDescription = LocalizationProvider.Localize("TransferSettings_Server_Description");

            BluetoothTitle = LocalizationProvider.Localize("TransferSettings_Bluetooth_Title");
            BluetoothDescription = LocalizationProvider.Localize("TransferSettings_Bluetooth_Description");

            DashboardTitle = LocalizationProvider.Localize("TransferSettings_Dashboard_Title");
            DashboardDescription = LocalizationProvider.Localize("TransferSettings_Dashboard_Description");

            ViewTitle = LocalizationProvider.Localize("TransferSettings_View_Title");
            ViewDescription = LocalizationProvider.Localize("TransferSettings_View_Description");

            AllTitle = LocalizationProvider.Localize("TransferSettings_All_Title");
            AllDescription = LocalizationProvider.Localize("TransferSettings_All_Description");

            ExportSettingsTitle = LocalizationProvider.Localize("TransferSettings_ExportSettings_Title");
            ExportSettingsDescription = LocalizationProvider.Localize("TransferSettings_ExportSettings_Description");

            OpenBarcodeTitle = LocalizationProvider.Localize("TransferSettings_OpenBarcode_Title");
            OpenBarcodeDescription = LocalizationProvider.Localize("TransferSettings_OpenBarcode_Description");

            ImportBarcodeTitle = LocalizationProvider.Localize("TransferSettings_ImportBarcode_Title");
            ImportBarcodeDescription = LocalizationProvider.Localize("TransferSettings_ImportBarcode_Description");

            // ExportSettingsAsync is started without being awaited, so the command returns at once
            // and the alerts or share appear later.
            OpenBarcodeCommand = CreateCommand(OpenBarcode);
            ExportSettingsCommand = CreateCommand(_ => ExportSettingsAsync().FireAndForget());
            ImportBarcodeCommand = CreateCommand(ImportBarcode);

            _settings = new Dictionary<string, dynamic>();
            // Runs last in the constructor. Through the setter it turns on all four group flags,
            // so a fresh page exports everything.
            AllEnabled = true;
        }

        public string ExportTitle { get; }
        public string ImportTitle { get; }

        public string ServerTitle { get; set; }
        public string ServerDescription { get; }

        public string BluetoothTitle { get; set; }
        public string BluetoothDescription { get; }

        public string DashboardTitle { get; set; }
        public string DashboardDescription { get; }

        public string ViewTitle { get; set; }
        public string ViewDescription { get; }

        public string AllTitle { get; set; }
        public string AllDescription { get; }

        public string ExportSettingsTitle { get; set; }
        public string ExportSettingsDescription { get; set; }

        public string OpenBarcodeTitle { get; set; }
        public string OpenBarcodeDescription { get; }

        public string ImportBarcodeTitle { get; set; }
        public string ImportBarcodeDescription { get; }

        public RelayCommand ExportSettingsCommand { get; set; }
        public RelayCommand OpenBarcodeCommand { get; }
        public RelayCommand ImportBarcodeCommand { get; }

        public bool ServerEnabled
        {
            get => _serverEnabled;
            set
            {
                // A real change to false also clears AllEnabled; switching a group on never
                // touches AllEnabled. The same rule holds for the other three group flags.
                if (Set(ref _serverEnabled, value) && !value)
                {
                    AllEnabled = false;
                }
            }
        }

        public bool BluetoothEnabled
        {
            get => _bluetoothEnabled;
            set
            {
                if (Set(ref _bluetoothEnabled, value) && !value)
                {
                    AllEnabled = false;
                }
            }
        }
        public bool ViewEnabled
        {
            get => _viewEnabled;
            set
            {
                if (Set(ref _viewEnabled, value) && !value)
                {
                    AllEnabled = false;
                }
            }
        }

        public bool DashboardEnabled
        {
            get => _dashboardEnabled;
            set
            {
                if (Set(ref _dashboardEnabled, value) && !value)
                {
                    AllEnabled = false;
                }
            }
        }

        public bool AllEnabled
        {
            get => _allEnabled;
            set
            {
                // Only a change to true spreads to the groups. Setting AllEnabled false leaves
                // each group flag as it was. When the groups are switched on here, their setters
                // do not call back, because they only react to false.
                if (Set(ref _allEnabled, value) && (value))
                {
                    ServerEnabled = true;
                    BluetoothEnabled = true;
                    ViewEnabled = true;
                    DashboardEnabled = true;
                }
            }
        }

        /// <summary>
        /// Expects the compressed form made by OpenBarcode: Base64, then decompressed, then a JSON
        /// dictionary. Any failure in these steps lands in the catch and is shown as an error.
        /// </summary>
        protected override void HandleBluetoothInputInMainThread(string input)
        {
            try
            {
                // Unzip runs first, so bad Base64 or bad compressed data throws before anything is
                // applied.
                Dictionary<string, dynamic> settings = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(Unzip(input));
                SettingsData.SetAllSettings(settings);
                TextBroadcastService.Broadcast(TextBroadcastType.SUCCESS, LocalizationProvider.Localize("TransferSettings_ImportBarcode_Success"));
            }
            catch (Exception e)
            {
                TextBroadcastService.Broadcast(TextBroadcastType.ERROR, LocalizationProvider.Localize("TransferSettings_ImportBarcode_Error"));
                _logger.Log(e, nameof(TransferSettingsViewModel));
            }
        }

        /// <summary>
        /// Builds the JSON text of the selected groups; SaveToGaleryEnabled is added regardless of
        /// any flag.
        /// </summary>
        private string ConvertSettingsToString()
        {
            // The dictionary is reused between exports; without this Clear, a second export would
            // throw on keys left over from the first.
            _settings.Clear();
            if (ServerEnabled)
            {
                AddIntToSettings("ConnectionTimeout", SettingsData.ConnectionTimeout);
                // Each server is turned into a JObject so that single properties can be dropped
                // before export.
                JArray serverList = new JArray();
                foreach (MobileServer server in SettingsData.MobileServers)
                {
                    JObject jserver = JToken.FromObject(server) as JObject;
                    if (jserver != null)
                    {
                        // Token, the last-login user fields and Version are removed from each
                        // exported server; ?. skips a property that the serialized object lacks.
                        jserver.Property("Token")?.Remove();
                        jserver.Property("LastLoginUserName")?.Remove();
                        jserver.Property("LastLoginUserDisplayName")?.Remove();
                        jserver.Property("LastLoginUserEmail")?.Remove();
                        jserver.Property("LastLoginUserFirma")?.Remove();
                        jserver.Property("LastLoginUserTelefon")?.Remove();
                        jserver.Property("LastLoginUserAuthId")?.Remove();
                        jserver.Property("Version")?.Remove();
                        serverList.Add((JToken)jserver);
                    }
                }
                AddToSettings("MobileServers", serverList);
            }
            if (BluetoothEnabled)
            {
                // Passing null makes AddToSettings load this key's stored object from _storage
                // instead of exporting null.
                AddToSettings("LatestBluetoothDevice", null);
                AddBoolToSettings("BluetoothAutoConnectionEnabled", SettingsData.BluetoothAutoConnectionEnabled);
                AddEnumToSettings("EingabeLayout", SettingsData.EingabeLayout);
                AddBoolToSettings("KeyboardVisible", SettingsData.KeyboardVisible);
                AddBoolToSettings("QuantityPrefixEnabled", SettingsData.QuantityPrefixEnabled);
                AddBoolToSettings("NumPadAutoOpenEnabled", SettingsData.NumPadAutoOpenEnabled);
                AddBoolToSettings("AutoFocusEnabled", SettingsData.AutoFocusEnabled);
                AddBoolToSettings("AutoBoxenBestaetigung", SettingsData.AutoBoxenBestaetigungEnabled);
                AddIntToSettings("BoxenBestaetigungDuration", SettingsData.BoxenBestaetigungDuration);
                AddBoolToSettings("CamScanEnabled", SettingsData.CamScanEnabled);
                AddBoolToSettings("AutoCamScanEnabled", SettingsData.AutoCamScanEnabled);
                AddIntToSettings("AutoCamScanDuration", SettingsData.AutoCamScanDuration);
                AddEnumToSettings("BuchungSuccessBroadcast", SettingsData.BuchungSuccessBroadcast);
                AddBoolToSettings("SpeakerEnabled", SettingsData.SpeakerEnabled);
                AddBoolToSettings("ControlSoundEnabled", SettingsData.ControlSoundEnabled);
                AddBoolToSettings("ReadySoundEnabled", SettingsData.ReadySoundEnabled);
                AddBoolToSettings("ErrorSoundEnabled", SettingsData.ErrorSoundEnabled);
                AddBoolToSettings("ConfirmationSoundEnabled", SettingsData.ControlSoundEnabled);
                AddBoolToSettings("BroadcastLagerPlatzInKommissionierung", SettingsData.BroadcastLagerPlatzInKommissionierung);
                AddBoolToSettings("IsVibrationEnabled", SettingsData.IsVibrationEnabled);
            }
            if (ViewEnabled)
            {
                AddBoolToSettings("HerstellerLogoVisible", SettingsData.HerstellerLogoVisible);
                AddIntToSettings("HerstellerLogoSize", SettingsData.HerstellerLogoSize);
                AddIntToSettings("HerstellerLogoOpacity", SettingsData.HerstellerLogoOpacity);
                AddEnumToSettings("NachschubSortierung", SettingsData.NachschubSortierung);
                AddEnumToSettings("NachschubSortierungReihenfolge", SettingsData.NachschubSortierungReihenfolge);
                AddBoolToSettings("NachschubPlatzSortEinlagerungsdatumEnabled", SettingsData.NachschubPlatzSortEinlagerungsdatumEnabled);
                AddBoolToSettings("NachschubMhdEnabled", SettingsData.NachschubMhdEnabled);
                AddEnumToSettings("PicklistenSortierung", SettingsData.PicklistenSortierung);
                AddEnumToSettings("IdentifierHandling", SettingsData.IdentifierHandling);
                AddIntToSettings("IdentifierRange", SettingsData.IdentifierRange);
                AddBoolToSettings("SearchBoxEnabled", SettingsData.SearchBoxEnabled);
                AddIntToSettings("NumberOfIdentifiers", SettingsData.NumberOfIdentifiers);
                // Goes through every member of the enum. The key is the prefix plus the member's
                // name, and a member is written only if its sort number is zero or more.
                foreach (ArtikelSpeicherType type in Enum.GetValues(typeof(ArtikelSpeicherType)))
                {
                    int speicherNummer = SettingsData.GetPickHandleSortNumber(type);
                    if (speicherNummer >= 0)
                    {
                        AddIntToSettings($"PickHandleSortNumber_{type}", speicherNummer);
                    }
                }
                AddBoolToSettings("FeedbackSendAnonymisedEnabled", SettingsData.SendDiagnosticsAnonymous);
                AddEnumToSettings("BugReportSendMode", SettingsData.BugReportSendMode);
                AddEnumToSettings("InfoSearchType", SettingsData.InfoSearchType);
                AddEnumToSettings("InfoSearchOption", SettingsData.InfoSearchOption);
                AddEnumToSettings("RetoureSearchType", SettingsData.RetoureSearchType);
                AddEnumToSettings("RetoureSearchOption", SettingsData.RetoureSearchOption);
                AddEnumToSettings("BuchungSearchOption", SettingsData.BuchungSearchOption);
                AddBoolToSettings("IsSetMatchPicklistenVorlageFilter", SettingsData.IsSetMatchPicklistenVorlageFilter);
                AddBoolToSettings("IsSetMhdFilter", SettingsData.IsSetMhdFilter);
                // No value is given, so the stored object under this key is loaded from _storage.
                AddToSettings("BroadcastedMengenEingabeModeInfos");
                // Copies every stored key ending in "_MengenMode" as an int under its own key
                // name.
                foreach (string key in _storage.GetAllKeys().Where(k => k.EndsWith("_MengenMode")))
                {
                    AddIntToSettings(key, _storage.LoadInt(key));
                }
            }
            if (DashboardEnabled)
            {
                // The six dashboard dictionaries are merged flat into the top level. A key that is
                // already present from another source makes Add throw.
                AddDictToSettings(SettingsData.Pickliste.GetStorageKeyValue());
                AddDictToSettings(SettingsData.Paket.GetStorageKeyValue());
                AddDictToSettings(SettingsData.Auftrag.GetStorageKeyValue());
                AddDictToSettings(SettingsData.Inventur.GetStorageKeyValue());
                AddDictToSettings(SettingsData.Pickwagen.GetStorageKeyValue());
                AddDictToSettings(SettingsData.Versandboxen.GetStorageKeyValue());
            }
            AddBoolToSettings("SaveToGaleryEnabled", SettingsData.SaveToGaleryEnabled);
            // Self-referencing loops in stored objects are skipped rather than causing the
            // serializer to throw.
            return JsonConvert.SerializeObject(_settings, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        private void AddEnumToSettings(string key, Enum value)
        {
            // The enum is boxed as its underlying type and then tried as int?. So an int-based
            // enum is written as its number, while one based on another type, such as byte or
            // long, is written as null.
            var enumValue = Convert.ChangeType(value, value.GetTypeCode()) as int?;
            _settings.Add(key, enumValue);
        }

        /// <summary>
        /// A null storageObject, whether left out or passed explicitly, means the value is read
        /// from _storage under the same key.
        /// </summary>
        private void AddToSettings(string key, dynamic storageObject = null)
        {
            if (storageObject == null)
            {
                storageObject = _storage.LoadObject(key);
            }
            _settings.Add(key, storageObject);
        }

        private void AddIntToSettings(string key, int value)
        {
            _settings.Add(key, value);
        }

        private void AddDictToSettings(Dictionary<string, dynamic> dict)
        {
            foreach (KeyValuePair<string, dynamic> pair in dict)
            {
                _settings.Add(pair.Key, pair.Value);
            }
        }

        private void AddBoolToSettings(string key, bool value)
        {
            _settings.Add(key, value);
        }

        private async Task ExportSettingsAsync()
        {
            // Asks for installed apps with a version above 1.6. Then null exports directly; zero
            // matches only shows an alert and exports nothing; one match asks for confirmation
            // naming that app and exports on accept; two or more export without asking.
            List<ApplicationInfo> installdeApps = await _packageManagerService.GetInstalledAppsAsync(app => app.Version > new Version(1, 6));
            if (installdeApps == null)
            {
                ExportSettingsToApp();
            }
            else
            {
                switch (installdeApps.Count)
                {
                    case 0:
                        AlertService.DisplayAlert(LocalizationProvider.Localize("TransferSettings_ExportSettings_NotFoundAlert_Title"),
                            LocalizationProvider.Localize("TransferSettings_ExportSettings_NotFoundAlert_Message"),
                            LocalizationProvider.Localize("TransferSettings_ExportSettings_NotFoundAlert_Accept"));
                        break;
                    case 1:
                        ApplicationInfo installedApp = installdeApps[0];
                        AlertService.DisplayAlert(LocalizationProvider.Localize("TransferSettings_ExportSettings_FoundOneAlert_Title"),
                            LocalizationProvider.Localize("TransferSettings_ExportSettings_FoundOneAlert_Message", installedApp.DisplayAppName),
                            LocalizationProvider.Localize("TransferSettings_ExportSettings_FoundOneAlert_Accept"), ExportSettingsToApp,
                            LocalizationProvider.Localize("TransferSettings_ExportSettings_FoundOneAlert_Cancel"));
                        break;
                    default:
                        ExportSettingsToApp();
                        break;
                }
            }
        }

        private void ExportSettingsToApp()
        {
            // This form is Base64 of the UTF-8 JSON without compression, shared as the file
            // settings.cylatro.
            string settingsString = Convert.ToBase64String(Encoding.UTF8.GetBytes(ConvertSettingsToString()));

            _shareService.ShareTextAsFile(settingsString, $"settings.cylatro");
        }

        private void OpenBarcode()
        {
            string settingsString = ConvertSettingsToString();

            // The barcode gets the compressed form, which is the one
            // HandleBluetoothInputInMainThread can read back.
            _settingsDomain.OnBarcodeSelected(Zip(settingsString));
        }

        private void ImportBarcode()
        {
            OpenScanPage();
        }

        /// <summary>
        /// Compresses, then Base64-encodes; Unzip below performs the same steps in reverse order.
        /// </summary>
        private string Zip(string str)
        {
            return Convert.ToBase64String(CompressService.Compress(str));
        }

        private string Unzip(string str)
        {
            return CompressService.Decompress(Convert.FromBase64String(str));
        }
    }
}
