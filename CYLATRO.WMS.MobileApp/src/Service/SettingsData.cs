/*
 * Keeps the app's user settings as bindable properties. Each property has a backing field that
 * LoadFromStorage fills from IStorage, using a default when nothing is stored, and its setter
 * writes the value back under a StorageKeys entry. The constructor builds six dashboard widgets on
 * the same storage and then calls LoadFromStorage, so the fields, widgets, server list and quick
 * buttons are filled before any caller reads them. Mobile servers exist both in MobileServers and
 * as CurrentMobileServer, and the private helpers edit both copies and save both keys after each
 * change. SetAllSettings writes an imported key/value map straight into storage and then reloads
 * everything through LoadFromStorage.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using SettingsKeys = CYLATRO.WMS.MobileApp.Core.Config.StorageKeys;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Service
{
    /// <summary>
    /// Most setters save to storage as soon as they are assigned, so writing a backing field
    /// directly, as LoadFromStorage does, is the only way to change a value without saving it or
    /// going through Set.
    /// </summary>
    public class SettingsData : CYLATRO.MobileApp.Shared.Core.Model.ObservableObject, ISettingsData
    {
        /// <summary>
        /// Every read and write in this class goes through this storage, mostly keyed by
        /// StorageKeys constants. A few keys are literal strings: the widget keys,
        /// "PicklistenSortierung" and the "PickHandleSortNumber_" prefix.
        /// </summary>
        private readonly IStorage _storage;
        /// <summary>
        /// Used only to answer IsCameraAsScannerAvailable; nothing from it is cached or stored
        /// here.
        /// </summary>
        private readonly IUserState _userState;
        /// <summary>
        /// Queried on every read of IsVibrationEnabled, so device support is checked live rather
        /// than stored.
        /// </summary>
        private readonly IVibrationService _vibrationService;

        /// <summary>
        /// All three dependencies are required; a null one throws before anything is built. The
        /// widgets must be assigned before LoadFromStorage runs, because that method calls
        /// LoadFromStorage on each widget.
        /// </summary>
        public SettingsData(IStorage storage, IUserState userState, IVibrationService vibrationService) {
            if (storage is null) {
                throw new ArgumentNullException(nameof(storage));
            }

            if (userState is null) {
                throw new ArgumentNullException(nameof(userState));
            }

            if (vibrationService is null) {
                throw new ArgumentNullException(nameof(vibrationService));
            }

            _storage = storage;
            _userState = userState;
            _vibrationService = vibrationService;
            // Default grid positions, given as column then row, put the six widgets in two columns
            // and three rows: Pickliste (0,0), Paket (1,0), Auftrag (0,1), Inventur (1,1),
            // Versandboxen (0,2) and Pickwagen (1,2). Each widget keeps its own settings under the
            // literal key passed here.
            Pickliste = new CategoryWidget(storage: storage, storageKey: "Pickliste", defaultColumnValue: 0, defaultRowValue: 0, defaultWidgetTypeValue: WidgetType.Bar);
            // Paket and Auftrag both default to an interval of 7 with a step of TimeInterval.Day.
            Paket = new DateTimeWidget(storage: storage, storageKey: "Paket", defaultColumnValue: 1, defaultRowValue: 0, defaultIntervalValue: 7, defaultStepValue: TimeInterval.Day);
            Auftrag = new DateTimeWidget(storage: storage, storageKey: "Auftrag", defaultColumnValue: 0, defaultRowValue: 1, defaultIntervalValue: 7, defaultStepValue: TimeInterval.Day);
            Inventur = new Widget(storage: storage, storageKey: "Inventur", defaultColumnValue: 1, defaultRowValue: 1);
            Versandboxen = new CategoryWidget(storage: storage, storageKey: "Versandboxen", defaultColumnValue: 0, defaultRowValue: 2, defaultWidgetTypeValue: WidgetType.Pie);
            Pickwagen = new CategoryWidget(storage: storage, storageKey: "Pickwagen", defaultColumnValue: 1, defaultRowValue: 2, defaultWidgetTypeValue: WidgetType.Pie);

            // OnCurrentMobileServerChanged cannot have been assigned by a caller yet, so the
            // callback inside LoadFromStorage does nothing during construction.
            LoadFromStorage();
        }

        #region Dashboard

        /// <summary>
        /// Wird erst nach dem Aufruf von LoadFromStorage befüllt.
        /// </summary>
        public CategoryWidget Pickliste { get; }

        /// <summary>
        /// Like Pickliste, these widget properties are get-only and assigned once in the
        /// constructor; LoadFromStorage refreshes their contents but never replaces the instances.
        /// </summary>
        public DateTimeWidget Paket { get; }

        public DateTimeWidget Auftrag { get; }

        public Widget Inventur { get; }

        public CategoryWidget Versandboxen { get; }

        public CategoryWidget Pickwagen { get; }

        #endregion

        #region Allgemein

        /// <summary>
        /// Invoked by the CurrentMobileServer setter and by LoadFromStorage when a stored current
        /// server is found. It is not invoked when the helpers below edit the current server's
        /// fields in place.
        /// </summary>
        public Action OnCurrentMobileServerChanged { get; set; }

        /// <summary>
        /// Wird erst nach dem Aufruf von LoadFromStorage befüllt.
        /// </summary>
        public ObservableCollection<MobileServer> MobileServers { get; private set; }

        /// <summary>
        /// Wird erst nach dem Aufruf von LoadFromStorage befüllt.
        /// </summary>
        public MobileServer CurrentMobileServer {
            get => _currentMobileServer;
            set {
                // The order is: notify through Set, run the callback, then save. The callback and
                // the save both run even when the same server is assigned again, because Set's
                // result is not checked here.
                Set(ref _currentMobileServer, value);
                OnCurrentMobileServerChanged?.Invoke();
                _storage.SaveObject(SettingsKeys.CurrentMobileServer, value);
            }
        }
        private MobileServer _currentMobileServer;

        /// <summary>
        /// The default from LoadFromStorage is 30000. Like every setter up to EingabeLayout, it
        /// saves on each assignment whether or not the value changed.
        /// </summary>
        public int ConnectionTimeout {
            get => _connectionTimeout;
            set {
                Set(ref _connectionTimeout, value);
                _storage.SaveInt(SettingsKeys.ConnectionTimeout, value);
            }
        }
        private int _connectionTimeout;

        /// <summary>
        /// The default is 5000; it is saved independently of AutoBoxenBestaetigungEnabled.
        /// </summary>
        public int BoxenBestaetigungDuration {
            get => _boxenBestaetigungDuration;
            set {
                Set(ref _boxenBestaetigungDuration, value);
                _storage.SaveInt(SettingsKeys.BoxenBestaetigungDuration, value);
            }
        }
        private int _boxenBestaetigungDuration;

        /// <summary>
        /// Defaults to false when nothing is stored.
        /// </summary>
        public bool AutoBoxenBestaetigungEnabled {
            get => _autoBoxenBestaetigungEnabled;
            set {
                Set(ref _autoBoxenBestaetigungEnabled, value);
                _storage.SaveBool(SettingsKeys.AutoBoxenBestaetigung, value);
            }
        }
        private bool _autoBoxenBestaetigungEnabled;
        #endregion

        #region Sonstiges 

        /// <summary>
        /// Saved as a serialized object and loaded with no default, so it is null until a device
        /// has been stored. SetAllSettings takes this key only as a JSON string.
        /// </summary>
        public BluetoothDeviceDescription LatestBluetoothDevice {
            get => _latestBluetoothDevice;
            set {
                Set(ref _latestBluetoothDevice, value);
                _storage.SaveObject(SettingsKeys.LatestBluetoothDevice, value);
            }
        }
        private BluetoothDeviceDescription _latestBluetoothDevice;

        /// <summary>
        /// Defaults to false; it is saved separately from LatestBluetoothDevice.
        /// </summary>
        public bool BluetoothAutoConnectionEnabled {
            get => _bluetoothAutoConnectionEnabled;
            set {
                Set(ref _bluetoothAutoConnectionEnabled, value);
                _storage.SaveBool(SettingsKeys.BluetoothAutoConnectionEnabled, value);
            }
        }
        private bool _bluetoothAutoConnectionEnabled;

        /// <summary>
        /// Defaults to true when nothing is stored.
        /// </summary>
        public bool AutoFocusEnabled {
            get => _autoFocusEnabled;
            set {
                Set(ref _autoFocusEnabled, value);
                _storage.SaveBool(SettingsKeys.AutoFocusEnabled, value);
            }
        }
        private bool _autoFocusEnabled;

        /// <summary>
        /// Saved as the enum's integer value; the default is BuchungSuccessBroadcastOption.Bin.
        /// </summary>
        public BuchungSuccessBroadcastOption BuchungSuccessBroadcast {
            get => _buchungSuccessBroadcast;
            set {
                Set(ref _buchungSuccessBroadcast, value);
                _storage.SaveInt(SettingsKeys.BuchungSuccessBroadcast, (int)value);
            }
        }
        private BuchungSuccessBroadcastOption _buchungSuccessBroadcast;

        /// <summary>
        /// Defaults to true when nothing is stored.
        /// </summary>
        public bool SpeakerEnabled {
            get => _speakerEnabled;
            set {
                Set(ref _speakerEnabled, value);
                _storage.SaveBool(SettingsKeys.SpeakerEnabled, value);
            }
        }
        private bool _speakerEnabled;
        #endregion

        #region Scan

        /// <summary>
        /// The four sound flags (control, ready, error, confirmation) all default to true and are
        /// saved under separate keys.
        /// </summary>
        public bool ControlSoundEnabled {
            get => _controlSoundEnabled;
            set {
                Set(ref _controlSoundEnabled, value);
                _storage.SaveBool(SettingsKeys.ControlSoundEnabled, value);
            }
        }
        private bool _controlSoundEnabled;

        public bool ReadySoundEnabled {
            get => _readySoundEnabled;
            set {
                Set(ref _readySoundEnabled, value);
                _storage.SaveBool(SettingsKeys.ReadySoundEnabled, value);
            }
        }
        private bool _readySoundEnabled;

        public bool ErrorSoundEnabled {
            get => _errorSoundEnabled;
            set {
                Set(ref _errorSoundEnabled, value);
                _storage.SaveBool(SettingsKeys.ErrorSoundEnabled, value);
            }
        }
        private bool _errorSoundEnabled;

        public bool ConfirmationSoundEnabled {
            get => _confirmationSoundEnabled;
            set {
                Set(ref _confirmationSoundEnabled, value);
                _storage.SaveBool(SettingsKeys.ConfirmationSoundEnabled, value);
            }
        }
        private bool _confirmationSoundEnabled;

        /// <summary>
        /// Defaults to true; KeyboardVisible and QuantityPrefixEnabled are both on for a fresh
        /// install.
        /// </summary>
        public bool KeyboardVisible {
            get => _keyboardVisible;
            set {
                Set(ref _keyboardVisible, value);
                _storage.SaveBool(SettingsKeys.KeyboardVisible, value);
            }
        }
        private bool _keyboardVisible;

        public bool QuantityPrefixEnabled {
            get => _quantityPrefixEnabled;
            set {
                Set(ref _quantityPrefixEnabled, value);
                _storage.SaveBool(SettingsKeys.QuantityPrefixEnabled, value);
            }
        }
        private bool _quantityPrefixEnabled;

        /// <summary>
        /// Unlike the other input flags in this region, this one defaults to false.
        /// </summary>
        public bool NumPadAutoOpenEnabled {
            get => _numPadAutoOpenEnabled;
            set {
                Set(ref _numPadAutoOpenEnabled, value);
                _storage.SaveBool(SettingsKeys.NumPadAutoOpenEnabled, value);
            }
        }
        private bool _numPadAutoOpenEnabled;

        /// <summary>
        /// Saved as an integer. LoadFromStorage casts any stored integer back without checking that
        /// it is a defined MengenEingabeLayout member; the default is Layout1.
        /// </summary>
        public MengenEingabeLayout EingabeLayout {
            get => _eingabeLayout;
            set {
                Set(ref _eingabeLayout, value);
                _storage.SaveInt(SettingsKeys.EingabeLayout, (int)value);
            }
        }
        private MengenEingabeLayout _eingabeLayout;
        #endregion

        #region Nachschub

        /// <summary>
        /// From here on, setters save only when Set returns true, so assigning the current value
        /// again writes nothing. The default is Lagerplatzsortierung.
        /// </summary>
        public NachschubSortierung NachschubSortierung {
            get => _nachschubSortierung;
            set {
                if (Set(ref _nachschubSortierung, value)) {
                    _storage.SaveInt(SettingsKeys.NachschubSortierung, (int)value);
                }
            }
        }
        private NachschubSortierung _nachschubSortierung;

        /// <summary>
        /// Saved as the integer of SortDirection; the default is Asc.
        /// </summary>
        public SortDirection NachschubSortierungReihenfolge {
            get => _nachschubSortierungReihenfolge;
            set {
                if (Set(ref _nachschubSortierungReihenfolge, value)) {
                    _storage.SaveInt(SettingsKeys.NachschubSortierungReihenfolge, (int)value);
                }
            }
        }
        private SortDirection _nachschubSortierungReihenfolge;

        /// <summary>
        /// Defaults to 3. The setter does not check the range, so any integer, including zero or a
        /// negative value, is saved.
        /// </summary>
        public int NumberOfIdentifiers {
            get => _numberOfIdentifiers;
            set {
                if (Set(ref _numberOfIdentifiers, value)) {
                    _storage.SaveInt(SettingsKeys.NumberOfIdentifiers, value);
                }
            }
        }
        private int _numberOfIdentifiers;

        /// <summary>
        /// The default is the raw integer 0 cast to IdentifierHandling, not a named member.
        /// </summary>
        public IdentifierHandling IdentifierHandling {
            get => _identifierHandling;
            set {
                if (Set(ref _identifierHandling, value)) {
                    _storage.SaveInt(SettingsKeys.IdentifierHandling, (int)value);
                }
            }
        }
        private IdentifierHandling _identifierHandling;

        /// <summary>
        /// Defaults to 2 and, like NumberOfIdentifiers, is saved without a range check.
        /// </summary>
        public int IdentifierRange {
            get => _identifierRange;
            set {
                if (Set(ref _identifierRange, value)) {
                    _storage.SaveInt(SettingsKeys.IdentifierRange, value);
                }
            }
        }
        private int _identifierRange;

        /// <summary>
        /// Defaults to false; it is stored independently of NachschubSortierung.
        /// </summary>
        public bool NachschubPlatzSortEinlagerungsdatumEnabled {
            get => _nachschubPlatzSortEinlagerungsdatumEnabled;
            set {
                if (Set(ref _nachschubPlatzSortEinlagerungsdatumEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.NachschubPlatzSortEinlagerungsdatumEnabled, value);
                }
            }
        }
        private bool _nachschubPlatzSortEinlagerungsdatumEnabled;

        /// <summary>
        /// Defaults to false when nothing is stored.
        /// </summary>
        public bool NachschubMhdEnabled {
            get => _nachschubMhdEnabled;
            set {
                if (Set(ref _nachschubMhdEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.NachschubMhdEnabled, value);
                }
            }
        }
        private bool _nachschubMhdEnabled;
        #endregion

        #region Feedback
        /// <summary>
        /// Defaults to false when nothing is stored.
        /// </summary>
        public bool SendDiagnosticsAnonymous {
            get => _sendDiagnosticsAnonymous;
            set {
                if (Set(ref _sendDiagnosticsAnonymous, value)) {
                    _storage.SaveBool(SettingsKeys.SendDiagnosticsAnonymous, value);
                }
            }
        }
        private bool _sendDiagnosticsAnonymous;

        /// <summary>
        /// Saved as an integer; the default is BugReportSendMode.Never.
        /// </summary>
        public BugReportSendMode BugReportSendMode {
            get => _bugReportSendMode;
            set {
                if (Set(ref _bugReportSendMode, value)) {
                    _storage.SaveInt(SettingsKeys.BugReportSendMode, (int)value);
                }
            }
        }
        private BugReportSendMode _bugReportSendMode;
        #endregion

        #region Kamera Scan
        /// <summary>
        /// Passed straight through from the user state, not stored here, so this class raises no
        /// change notification for it.
        /// </summary>
        public bool IsCameraAsScannerAvailable => _userState.IsCameraAsScannerAvailable;

        /// <summary>
        /// Defaults to false, as does CamScanEnabled.
        /// </summary>
        public bool AutoCamScanEnabled {
            get => _autoCamScanEnabled;
            set {
                if (Set(ref _autoCamScanEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.AutoCamScanEnabled, value);
                }
            }
        }
        private bool _autoCamScanEnabled;

        /// <summary>
        /// Defaults to 3000 and is saved without a range check.
        /// </summary>
        public int AutoCamScanDuration {
            get => _autoCamScanDuration;
            set {
                if (Set(ref _autoCamScanDuration, value)) {
                    _storage.SaveInt(SettingsKeys.AutoCamScanDuration, value);
                }
            }
        }
        private int _autoCamScanDuration;

        public bool CamScanEnabled {
            get => _camScanEnabled;
            set {
                if (Set(ref _camScanEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.CamScanEnabled, value);
                }
            }
        }
        private bool _camScanEnabled;
        #endregion

        #region Info

        /// <summary>
        /// Saved as an integer; the default is SearchTypeId.Artikel.
        /// </summary>
        public SearchTypeId InfoSearchType {
            get => _infoSearchType;
            set {
                if (Set(ref _infoSearchType, value)) {
                    _storage.SaveInt(SettingsKeys.InfoSearchType, (int)value);
                }
            }
        }
        private SearchTypeId _infoSearchType;

        /// <summary>
        /// InfoSearchOption and BuchungSearchOption both default to SearchOptionId.Gleich and are
        /// stored under separate keys.
        /// </summary>
        public SearchOptionId InfoSearchOption {
            get => _infoSearchOption;
            set {
                if (Set(ref _infoSearchOption, value)) {
                    _storage.SaveInt(SettingsKeys.InfoSearchOption, (int)value);
                }
            }
        }
        private SearchOptionId _infoSearchOption;

        public SearchOptionId BuchungSearchOption {
            get => _buchungSearchOption;
            set {
                if (Set(ref _buchungSearchOption, value)) {
                    _storage.SaveInt(SettingsKeys.BuchungSearchOption, (int)value);
                }
            }
        }
        private SearchOptionId _buchungSearchOption;

        /// <summary>
        /// Defaults to false; it does not affect the stored size or opacity values.
        /// </summary>
        public bool HerstellerLogoVisible {
            get => _herstellerLogoVisible;
            set {
                if (Set(ref _herstellerLogoVisible, value)) {
                    _storage.SaveBool(SettingsKeys.HerstellerLogoVisible, value);
                }
            }
        }
        private bool _herstellerLogoVisible;

        /// <summary>
        /// Stored in tenths and multiplied by 10 on read. Integer division drops the remainder, so
        /// setting 35 stores 3 and reads back as 30, and any value from 0 to 9 stores 0. Set
        /// compares the divided value, so 31 after 30 saves nothing. The stored default of 3 reads
        /// as 30.
        /// </summary>
        public int HerstellerLogoSize {
            get => _herstellerLogoSize * 10;
            set {
                var newValue = value / 10;
                if (Set(ref _herstellerLogoSize, newValue)) {
                    _storage.SaveInt(SettingsKeys.HerstellerLogoSize, newValue);
                }
            }
        }
        private int _herstellerLogoSize;

        /// <summary>
        /// Uses the same tenths scheme as HerstellerLogoSize. The stored default of 7 reads as 70,
        /// and setting 75 stores 7. SetAllSettings also divides imported values for this key by 10,
        /// so imports must use the scaled form.
        /// </summary>
        public int HerstellerLogoOpacity {
            get => _herstellerLogoOpacity * 10;
            set {
                var newValue = value / 10;
                if (Set(ref _herstellerLogoOpacity, newValue)) {
                    _storage.SaveInt(SettingsKeys.HerstellerLogoOpacity, newValue);
                }
            }
        }
        private int _herstellerLogoOpacity;
        #endregion

        #region Retoure

        /// <summary>
        /// Saved as an integer; the default is SearchTypeId.Auftrag, which differs from
        /// InfoSearchType's default.
        /// </summary>
        public SearchTypeId RetoureSearchType {
            get => _retoureSearchType;
            set {
                if (Set(ref _retoureSearchType, value)) {
                    _storage.SaveInt(SettingsKeys.RetoureSearchType, (int)value);
                }
            }
        }
        private SearchTypeId _retoureSearchType;

        /// <summary>
        /// Defaults to SearchOptionId.Gleich when nothing is stored.
        /// </summary>
        public SearchOptionId RetoureSearchOption {
            get => _retoureSearchOption;
            set {
                if (Set(ref _retoureSearchOption, value)) {
                    _storage.SaveInt(SettingsKeys.RetoureSearchOption, (int)value);
                }
            }
        }
        private SearchOptionId _retoureSearchOption;

        #endregion

        #region Filteroptionen Auftragsübersicht

        /// <summary>
        /// Defaults to false, as does IsSetMhdFilter.
        /// </summary>
        public bool IsSetMatchPicklistenVorlageFilter {
            get => _isSetMatchPicklistenVorlageFilter;
            set {
                if (Set(ref _isSetMatchPicklistenVorlageFilter, value)) {
                    _storage.SaveBool(SettingsKeys.IsSetMatchPicklistenVorlageFilter, value);
                }
            }
        }
        private bool _isSetMatchPicklistenVorlageFilter;

        public bool IsSetMhdFilter {
            get => _isSetMhdFilter;
            set {
                if (Set(ref _isSetMhdFilter, value)) {
                    _storage.SaveBool(SettingsKeys.IsSetMhdFilter, value);
                }
            }
        }
        private bool _isSetMhdFilter;

        /// <summary>
        /// Uses the literal key "PicklistenSortierung" both here and in LoadFromStorage, so the two
        /// strings must stay identical. The default is Artikelnummer.
        /// </summary>
        public PicklisteSortierung PicklistenSortierung {
            get => _pickSort;
            set {
                if (Set(ref _pickSort, value)) {
                    _storage.SaveInt("PicklistenSortierung", (int)value);
                }
            }
        }
        private PicklisteSortierung _pickSort;
        #endregion

        #region Picken

        /// <summary>
        /// Defaults to true, unlike the other flag in this region.
        /// </summary>
        public bool SaveToGaleryEnabled {
            get => _saveToGaleryEnabled;
            set {
                if (Set(ref _saveToGaleryEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.SaveToGaleryEnabled, value);
                }
            }
        }
        private bool _saveToGaleryEnabled;

        /// <summary>
        /// Defaults to false when nothing is stored.
        /// </summary>
        public bool SearchBoxEnabled {
            get => _searchBoxEnabled;
            set {
                if (Set(ref _searchBoxEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.SearchBoxEnabled, value);
                }
            }
        }
        private bool _searchBoxEnabled;
        #endregion

        #region AutoStore

        /// <summary>
        /// Defaults to false; AutoStorePortId is saved whether or not this flag is set.
        /// </summary>
        public bool RememberAutoStorePort {
            get => _rememberAutoStorePort;
            set {
                if (Set(ref _rememberAutoStorePort, value)) {
                    _storage.SaveBool(SettingsKeys.RememberAutoStorePort, value);
                }
            }
        }
        private bool _rememberAutoStorePort;

        /// <summary>
        /// Defaults to 0 and is saved without a range check.
        /// </summary>
        public int AutoStorePortId {
            get => _autoStorePortId;
            set {
                if (Set(ref _autoStorePortId, value)) {
                    _storage.SaveInt(SettingsKeys.AutoStorePortId, value);
                }
            }
        }
        private int _autoStorePortId;

        /// <summary>
        /// Defaults to false when nothing is stored.
        /// </summary>
        public bool BroadcastLagerPlatzInKommissionierung {
            get => _broadcastLagerPlatzInKommissionierung;
            set {
                if (Set(ref _broadcastLagerPlatzInKommissionierung, value)) {
                    _storage.SaveBool(SettingsKeys.BroadcastLagerPlatzInKommissionierung, value);
                }
            }
        }
        private bool _broadcastLagerPlatzInKommissionierung;
        #endregion

        #region Vibration
        /// <summary>
        /// The getter combines the stored flag with device support, so on an unsupported device it
        /// reads false while the stored value (default true) stays as it is. Set compares against
        /// the raw field, not the getter, so reading back can differ from what was assigned.
        /// </summary>
        public bool IsVibrationEnabled {
            get => _isVibrationEnabled && _vibrationService.IsVibrationSupported();
            set {
                if (Set(ref _isVibrationEnabled, value)) {
                    _storage.SaveBool(SettingsKeys.IsVibrationEnabled, value);
                }
            }
        }
        private bool _isVibrationEnabled;
        #endregion

        /// <summary>
        /// Edits the current server and its list entry, then always saves the current-server key,
        /// even when CurrentMobileServer is null. The current server is often the same object as
        /// the list entry (LoadFromStorage and SaveMobileServer both arrange this), so the action
        /// can run twice on one object and must give the same result if repeated.
        /// </summary>
        private void SetCurrentMobileServerProperty(Action<MobileServer> propertyModificationAction) {
            SetMobileServerProperty(CurrentMobileServer, propertyModificationAction);
            _storage.SaveObject(SettingsKeys.CurrentMobileServer, CurrentMobileServer);
        }

        /// <summary>
        /// A null server returns without any change. Otherwise the given object is edited, and then
        /// the list entry with the same Identifier is found. The list key is saved only when such
        /// an entry exists.
        /// </summary>
        private void SetMobileServerProperty(MobileServer mobileServer, Action<MobileServer> propertyModificationAction) {
            if (mobileServer == null) {
                return;
            }

            propertyModificationAction(mobileServer);

            var serverInList = GetMobileServerInList(mobileServer);
            if (serverInList != null) {
                propertyModificationAction(serverInList);
                _storage.SaveObject(SettingsKeys.MobileServers, MobileServers);
            }
        }

        /// <summary>
        /// Matches by Identifier, not by reference, and removes at most the first match. Nothing is
        /// saved here; callers save the list themselves.
        /// </summary>
        private void RemoveMobileServerByIdentifier(MobileServer mobileServer) {
            var existingServer = MobileServers.FirstOrDefault(ms => ms.Identifier == mobileServer.Identifier);
            if (existingServer != null) {
                MobileServers.Remove(existingServer);
            }
        }

        /// <summary>
        /// Returns the first entry that shares the reference's Identifier, or null if none does.
        /// </summary>
        private MobileServer GetMobileServerInList(MobileServer reference) {
            return MobileServers.FirstOrDefault(m => m.Identifier == reference.Identifier);
        }

        /// <summary>
        /// LoadFromStorage replaces this collection with a new instance, and the auto-property
        /// raises no notification. Code holding the old instance will not see changes made after a
        /// reload.
        /// </summary>
        public ObservableRangeCollection<QuickButton> QuickButtons { get; set; }

        /// <summary>
        /// Reads the backing field, which LoadFromStorage may fill without going through the
        /// setter.
        /// </summary>
        public bool HasMobileServer() {
            return _currentMobileServer != null;
        }

        /// <summary>
        /// Returns false when there is no current server or when its Token is null or empty.
        /// </summary>
        public bool HasMobileServerWithToken() {
            if (!HasMobileServer()) {
                return false;
            }

            return !String.IsNullOrEmpty(_currentMobileServer.Token);
        }

        /// <summary>
        /// Updates the list by Identifier: any entry with the same Identifier is removed and the
        /// new object is appended, so an edited server moves to the end. The list is then saved. If
        /// the server is the current one, the passed instance becomes current, which fires the
        /// callback and saves the current-server key.
        /// </summary>
        public void SaveMobileServer(MobileServer mobileServer) {
            RemoveMobileServerByIdentifier(mobileServer);
            MobileServers.Add(mobileServer);
            _storage.SaveObject(SettingsKeys.MobileServers, MobileServers);
            if (CurrentMobileServer?.Identifier == mobileServer.Identifier) {
                CurrentMobileServer = mobileServer;
            }
        }

        /// <summary>
        /// Changes only the list. A matching CurrentMobileServer stays set, and on the next
        /// LoadFromStorage it is appended to the list again, because that method adds a stored
        /// current server missing from the list.
        /// </summary>
        public void RemoveMobileServer(MobileServer mobileServer) {
            RemoveMobileServerByIdentifier(mobileServer);
            _storage.SaveObject(SettingsKeys.MobileServers, MobileServers);
        }

        /// <summary>
        /// A null token clears the token and every cached user field except LastLoginUserName, so
        /// the name stays for the next login. A non-null token, including an empty string, replaces
        /// only the token; HasMobileServerWithToken still treats an empty token as none.
        /// </summary>
        public void SetCurrentMobileServerToken(string token) {
            if (token == null) {
                SetCurrentMobileServerProperty(server => {
                    server.Token = null;
                    server.LastLoginUserId = null;
                    server.LastLoginUserDisplayName = null;
                    server.LastLoginUserEmail = null;
                    server.LastLoginUserFirma = null;
                    server.LastLoginUserTelefon = null;
                    server.LastLoginUserAuthId = null;
                });
            }
            else {
                SetCurrentMobileServerProperty(server => {
                    server.Token = token;
                });
            }
        }

        public void SetCurrentMobileServerLastLoginUserName(string userName) {
            // Stops early only when the stored name equals the new one, compared case-sensitively.
            // A null current server or a null stored name carries on to the helper, which then
            // skips the list.
            if ((CurrentMobileServer?.LastLoginUserName?.Equals(userName)).GetValueOrDefault()) return;
            // A new name clears the cached user details from the previous user but keeps the
            // token.
            SetCurrentMobileServerProperty(server => {
                server.LastLoginUserName = userName;
                server.LastLoginUserId = null;
                server.LastLoginUserDisplayName = null;
                server.LastLoginUserEmail = null;
                server.LastLoginUserFirma = null;
                server.LastLoginUserTelefon = null;
                server.LastLoginUserAuthId = null;
            });
        }

        /// <summary>
        /// Null details are ignored. Otherwise every cached user field is filled except the name
        /// and the token.
        /// </summary>
        public void SetCurrentMobileServerUserContactDetails(BenutzerContactDetails contactDetails) {
            if (contactDetails == null) {
                return;
            }
            SetCurrentMobileServerProperty(server => {
                server.LastLoginUserId = contactDetails.Key;
                server.LastLoginUserDisplayName = contactDetails.Name;
                server.LastLoginUserEmail = contactDetails.Email;
                server.LastLoginUserFirma = contactDetails.Firma;
                server.LastLoginUserTelefon = contactDetails.Telefon;
                server.LastLoginUserAuthId = contactDetails.AuthId;
            });
        }

        /// <summary>
        /// The CodeGuard checks run before anything else. The update is skipped when the current
        /// server already maps this user id to the same culture name.
        /// </summary>
        public void SetCurrentMobileServerCultureInfoNameForUserId([NotNull] string cultureInfoName, int userId) {
            CodeGuard.ArgumentNotNullOrEmpty(cultureInfoName, nameof(cultureInfoName));
            CodeGuard.ArgumentPositive(userId, nameof(userId));

            if ((CurrentMobileServer?.GetCultureInfoNameForUserId(userId)?.Equals(cultureInfoName)).GetValueOrDefault()) return;

            SetCurrentMobileServerProperty(server => {
                server.SetCultureInfoNameForUserId(cultureInfoName, userId);
            });
        }

        /// <summary>
        /// Skips the update when the version is unchanged. A null version is stored if it differs
        /// from the current one.
        /// </summary>
        public void SetCurrentMobileServerVersion(string version) {
            if ((CurrentMobileServer?.Version?.Equals(version)).GetValueOrDefault()) return;
            SetCurrentMobileServerProperty(server => {
                server.Version = version;
            });
        }

        /// <summary>
        /// Returns true for the Url values "Fake" and "FakePacktisch". It returns false when there
        /// is no current server, no stored version, or a version that System.Version cannot parse.
        /// A result greater than -1 means equal or newer: 2.3.1 against 2.3 passes, but 2.3 against
        /// 2.3.0 gives -1, because a missing build part sorts lower. A null minVersion counts as
        /// smaller, so it passes.
        /// </summary>
        public bool CurrentMobileServerVersionIsAtLeast(Version minVersion) {
            if (CurrentMobileServer is null) {
                return false;
            }

            if (CurrentMobileServer.Url == "Fake" || CurrentMobileServer.Url == "FakePacktisch") {
                return true;
            }

            var serverVersion = CurrentMobileServer?.Version;

            if (serverVersion is null) {
                return false;
            }

            if (!Version.TryParse(serverVersion, out var currentVersion)) {
                return false;
            }
            
            return currentVersion.CompareTo(minVersion) > -1;
        }

        /// <summary>
        /// The key is "PickHandleSortNumber_" followed by the enum name; -1 means no position is
        /// stored.
        /// </summary>
        public int GetPickHandleSortNumber(ArtikelSpeicherType typeId) {
            return _storage.LoadInt(String.Format("PickHandleSortNumber_{0}", typeId.ToString()), -1);
        }

        /// <summary>
        /// Types with no stored index get Int32.MaxValue. OrderBy is stable, so ties keep
        /// Enum.GetValues order. The flag becomes true only when a stored index is greater than the
        /// number of types already read; for example, index 5 on the third type (5 &gt; 2) sets it.
        /// If the flag stays false, Name is moved to the second position.
        /// </summary>
        public IList<ArtikelSpeicherType> GetAllPickHandleSorted() {
            var sortList = new Dictionary<ArtikelSpeicherType, int>();
            var specified = false;
            foreach (ArtikelSpeicherType type in Enum.GetValues(typeof(ArtikelSpeicherType))) {
                var sortIndex = _storage.LoadInt(String.Format("PickHandleSortNumber_{0}", type.ToString()), Int32.MaxValue);
                specified = specified || ((sortIndex < Int32.MaxValue) && (sortIndex > sortList.Count));
                sortList.Add(type, sortIndex);
            }
            var res = sortList.OrderBy(s => s.Value).Select(s => s.Key).ToList();
            if (!specified) {
                res.Remove(ArtikelSpeicherType.Name);
                res.Insert(1, ArtikelSpeicherType.Name);
            }
            return res;
        }

        /// <summary>
        /// Lädt die erforderlichen Einstellungen
        /// </summary>
        public void LoadFromStorage() {
            // Writes backing fields directly, bypassing the setters, so loading neither saves back
            // nor goes through Set. The second argument of each load call is the default used when
            // the key is absent.
            _connectionTimeout = _storage.LoadInt(SettingsKeys.ConnectionTimeout, 30000);

            _autoBoxenBestaetigungEnabled = _storage.LoadBool(SettingsKeys.AutoBoxenBestaetigung, false);
            _boxenBestaetigungDuration = _storage.LoadInt(SettingsKeys.BoxenBestaetigungDuration, 5000);

            _latestBluetoothDevice = _storage.LoadObject<BluetoothDeviceDescription>(SettingsKeys.LatestBluetoothDevice);
            _bluetoothAutoConnectionEnabled = _storage.LoadBool(SettingsKeys.BluetoothAutoConnectionEnabled, false);

            _autoFocusEnabled = _storage.LoadBool(SettingsKeys.AutoFocusEnabled, true);
            _speakerEnabled = _storage.LoadBool(SettingsKeys.SpeakerEnabled, true);

            _controlSoundEnabled = _storage.LoadBool(SettingsKeys.ControlSoundEnabled, true);
            _readySoundEnabled = _storage.LoadBool(SettingsKeys.ReadySoundEnabled, true);
            _errorSoundEnabled = _storage.LoadBool(SettingsKeys.ErrorSoundEnabled, true);
            _confirmationSoundEnabled = _storage.LoadBool(SettingsKeys.ConfirmationSoundEnabled, true);
            _keyboardVisible = _storage.LoadBool(SettingsKeys.KeyboardVisible, true);
            _quantityPrefixEnabled = _storage.LoadBool(SettingsKeys.QuantityPrefixEnabled, true);
            _numPadAutoOpenEnabled = _storage.LoadBool(SettingsKeys.NumPadAutoOpenEnabled, false);
            // All enum settings below are cast from stored integers without checking that the
            // value is defined.
            _eingabeLayout = (MengenEingabeLayout)_storage.LoadInt(SettingsKeys.EingabeLayout, (int)MengenEingabeLayout.Layout1);

            _nachschubSortierung = (NachschubSortierung)_storage.LoadInt(SettingsKeys.NachschubSortierung, (int)NachschubSortierung.Lagerplatzsortierung);
            _nachschubSortierungReihenfolge = (SortDirection)_storage.LoadInt(SettingsKeys.NachschubSortierungReihenfolge, (int)SortDirection.Asc);
            _nachschubPlatzSortEinlagerungsdatumEnabled = _storage.LoadBool(SettingsKeys.NachschubPlatzSortEinlagerungsdatumEnabled, false);
            _nachschubMhdEnabled = _storage.LoadBool(SettingsKeys.NachschubMhdEnabled, false);

            _sendDiagnosticsAnonymous = _storage.LoadBool(SettingsKeys.SendDiagnosticsAnonymous, false);

            _camScanEnabled = _storage.LoadBool(SettingsKeys.CamScanEnabled, false);
            _autoCamScanEnabled = _storage.LoadBool(SettingsKeys.AutoCamScanEnabled, false);
            _autoCamScanDuration = _storage.LoadInt(SettingsKeys.AutoCamScanDuration, 3000);

            _infoSearchType = (SearchTypeId)_storage.LoadInt(SettingsKeys.InfoSearchType, (int)SearchTypeId.Artikel);
            _infoSearchOption = (SearchOptionId)_storage.LoadInt(SettingsKeys.InfoSearchOption, (int)SearchOptionId.Gleich);
            _buchungSearchOption = (SearchOptionId)_storage.LoadInt(SettingsKeys.BuchungSearchOption, (int)SearchOptionId.Gleich);
            _herstellerLogoVisible = _storage.LoadBool(SettingsKeys.HerstellerLogoVisible, false);
            // Logo size and opacity are stored in tenths; the getters multiply them by 10.
            _herstellerLogoSize = _storage.LoadInt(SettingsKeys.HerstellerLogoSize, 3);
            _herstellerLogoOpacity = _storage.LoadInt(SettingsKeys.HerstellerLogoOpacity, 7);

            _retoureSearchType = (SearchTypeId)_storage.LoadInt(SettingsKeys.RetoureSearchType, (int)SearchTypeId.Auftrag);
            _retoureSearchOption = (SearchOptionId)_storage.LoadInt(SettingsKeys.RetoureSearchOption, (int)SearchOptionId.Gleich);

            _bugReportSendMode = (BugReportSendMode)_storage.LoadInt(SettingsKeys.BugReportSendMode, (int)BugReportSendMode.Never);


            _numberOfIdentifiers = _storage.LoadInt(SettingsKeys.NumberOfIdentifiers, 3);
            _identifierHandling = (IdentifierHandling)_storage.LoadInt(SettingsKeys.IdentifierHandling, 0);
            _identifierRange = _storage.LoadInt(SettingsKeys.IdentifierRange, 2);
            _isSetMatchPicklistenVorlageFilter = _storage.LoadBool(SettingsKeys.IsSetMatchPicklistenVorlageFilter, false);
            _isSetMhdFilter = _storage.LoadBool(SettingsKeys.IsSetMhdFilter, false);
            // Must use the same literal key as the PicklistenSortierung setter.
            _pickSort = (PicklisteSortierung)_storage.LoadInt("PicklistenSortierung", (int)PicklisteSortierung.Artikelnummer);

            _saveToGaleryEnabled = _storage.LoadBool(SettingsKeys.SaveToGaleryEnabled, true);
            _searchBoxEnabled = _storage.LoadBool(SettingsKeys.SearchBoxEnabled, false);

            _rememberAutoStorePort = _storage.LoadBool(SettingsKeys.RememberAutoStorePort, false);
            _autoStorePortId = _storage.LoadInt(SettingsKeys.AutoStorePortId, 0);

            _broadcastLagerPlatzInKommissionierung = _storage.LoadBool(SettingsKeys.BroadcastLagerPlatzInKommissionierung, false);

            _isVibrationEnabled = _storage.LoadBool(SettingsKeys.IsVibrationEnabled, true);
            _buchungSuccessBroadcast = (BuchungSuccessBroadcastOption)_storage.LoadInt(SettingsKeys.BuchungSuccessBroadcast, (int)BuchungSuccessBroadcastOption.Bin);

            // The widgets were created in the constructor and reload their own keys here.
            Pickliste.LoadFromStorage();
            Paket.LoadFromStorage();
            Auftrag.LoadFromStorage();
            Inventur.LoadFromStorage();
            Versandboxen.LoadFromStorage();
            Pickwagen.LoadFromStorage();

            // A missing list gives an empty collection. Each load creates a new collection
            // instance, and the private setter raises no notification.
            var mobileServers = _storage.LoadObject<List<MobileServer>>(SettingsKeys.MobileServers);
            if (mobileServers == null) {
                MobileServers = new ObservableCollection<MobileServer>();
            }
            else {
                MobileServers = new ObservableCollection<MobileServer>(mobileServers);
            }
            // The stored current server is matched to the list entry with the same Identifier, so
            // both refer to one object. If the list lacks it, the stored copy is appended to the
            // list in memory only, without saving.
            var currentMobileServer = _storage.LoadObject<MobileServer>(SettingsKeys.CurrentMobileServer);
            if (currentMobileServer != null) {
                _currentMobileServer = GetMobileServerInList(currentMobileServer);
                if (_currentMobileServer == null) {
                    _currentMobileServer = currentMobileServer;
                    MobileServers.Add(currentMobileServer);
                }
                // Fires only when a current server was stored. If none is stored, the field keeps
                // what it held before, which matters when SetAllSettings triggers a reload.
                OnCurrentMobileServerChanged?.Invoke();
            }
            var quickButtons = _storage.LoadObject<List<QuickButton>>(SettingsKeys.QuickButtons);
            // A missing quick-button list gives an empty collection.
            QuickButtons = new ObservableRangeCollection<QuickButton>(quickButtons ?? new List<QuickButton>());
        }

        /// <summary>
        /// Writes the key that GetPickHandleSortNumber and GetAllPickHandleSorted read, with no
        /// check on the range or on duplicate indexes.
        /// </summary>
        public void SetPickHandleSortNumber(ArtikelSpeicherType typeId, int newIndex) {
            var typeName = typeId.ToString();
            _storage.SaveInt(String.Format("PickHandleSortNumber_{0}", typeName), newIndex);
        }

        public void SetAllSettings(Dictionary<string, object> newSettings) {
            // If the import contains any key ending in "_MengenMode", every stored key with that
            // suffix is deleted first, so modes absent from the import do not survive.
            if (newSettings.Any(d => d.Key.EndsWith("_MengenMode"))) {
                foreach (var mengenKey in _storage.GetAllKeys().Where(k => k.EndsWith("_MengenMode"))) {
                    _storage.DeleteKey(mengenKey);
                }
            }

            foreach (var setting in newSettings) {
                if (setting.Key == SettingsKeys.MobileServers) {
                    if (setting.Value != null) {
                        // The value is turned into text with ToString and then parsed as a JSON
                        // server list.
                        var servers = JsonConvert.DeserializeObject<List<MobileServer>>(setting.Value.ToString());
                        if (servers != null) {
                            foreach (var server in servers) {
                                // Tokens, cached user data and versions are cleared before
                                // merging, so no login state is carried over from the import.
                                server.Token = null;
                                server.LastLoginUserId = null;
                                server.LastLoginUserName = null;
                                server.LastLoginUserDisplayName = null;
                                server.LastLoginUserEmail = null;
                                server.LastLoginUserFirma = null;
                                server.LastLoginUserTelefon = null;
                                server.LastLoginUserAuthId = null;
                                server.Version = null;
                                // Merges by Identifier and saves the list on each call. Existing
                                // servers missing from the import are kept.
                                SaveMobileServer(server);
                            }

                            // The first imported server becomes current only when no current
                            // server exists.
                            if (!HasMobileServer() && servers.Any()) {
                                CurrentMobileServer = servers.First();
                            }
                        }
                    }
                }
                else if (setting.Key == SettingsKeys.LatestBluetoothDevice) {
                    // A JSON string is parsed and assigned through the setter, which saves it. Any
                    // other value, including null, deletes the key.
                    if (setting.Value is string bluetoothDeviceAsString) {
                        var bluetoothDevice = JsonConvert.DeserializeObject<BluetoothDeviceDescription>(bluetoothDeviceAsString);
                        LatestBluetoothDevice = bluetoothDevice;
                    }
                    else {
                        _storage.DeleteKey(setting.Key);
                    }
                }
                else {
                    // Integers arrive either as long, which Json.NET produces for JSON integers,
                    // or as numeric strings. Convert.ToInt32 throws OverflowException for a long
                    // outside the int range.
                    if (setting.Value is long || (setting.Value is string valueAsString && int.TryParse(valueAsString, out _))) {
                        var valueAsInt = Convert.ToInt32(setting.Value);
                        // Brings imported logo values into stored tenths, so 30 becomes 3 and
                        // reads back as 30.
                        if (setting.Key == SettingsKeys.HerstellerLogoSize || setting.Key == SettingsKeys.HerstellerLogoOpacity) {
                            valueAsInt /= 10;
                        }

                        // Saved under the incoming key as is; the key is not checked against known
                        // settings.
                        _storage.SaveInt(setting.Key, valueAsInt);
                    }
                    else if (setting.Value is bool valueAsBool || (setting.Value is string boolAsString && bool.TryParse(boolAsString, out valueAsBool))) {
                        _storage.SaveBool(setting.Key, valueAsBool);
                    }
                    else {
                        // Values of other kinds are skipped without a write: doubles, nested
                        // objects, null and text that is neither a number nor a bool.
                        continue;
                    }
                }
            }
            // The reload brings every field in line with the imported storage and replaces the
            // MobileServers and QuickButtons instances.
            LoadFromStorage();
        }

        /// <summary>
        /// Merkt sich die Info, dass bereits die Modus-Info für diese Engabe-Art an diesen Benutzer geschickt wurde.
        /// </summary>
        public bool BroadcastMengenEingabeModeInfo(MengenEingabeMode value, string username) {
            // Returns true and records the pair the first time a mode is reported for a user;
            // returns false if the pair was already recorded. One key holds a JSON map from user
            // name to a list of modes, and when deserialization yields null a new map is started.
            // The user name is a dictionary key, so a null name throws.
            var jsonString = _storage.LoadString(SettingsKeys.BroadcastedMengenEingabeModeInfos, string.Empty);
            var storedValues = JsonConvert.DeserializeObject<Dictionary<string, List<MengenEingabeMode>>>(jsonString);
            if (storedValues != null) {
                if (storedValues.TryGetValue(username, out var inputList)) {
                    // Returns without saving when the pair is already known.
                    if (inputList.Any(b => b == value)) return false;
                    inputList.Add(value);
                }
                else {
                    storedValues.Add(username, new List<MengenEingabeMode> { value });
                }
            }
            else {
                storedValues = new Dictionary<string, List<MengenEingabeMode>>() {
                    {username, new List<MengenEingabeMode> { value } }
                };
            }
            // The whole map is written again on each new entry.
            jsonString = JsonConvert.SerializeObject(storedValues);
            _storage.SaveString(SettingsKeys.BroadcastedMengenEingabeModeInfos, jsonString);
            return true;
        }

        public void SaveQuickButton(QuickButton quickButton) {
            // IndexOf uses QuickButton's Equals, so a button equal to an existing one replaces it
            // at the same position; otherwise it is appended. The whole collection is saved either
            // way.
            var index = QuickButtons.IndexOf(quickButton);
            if (index >= 0) {
                QuickButtons.RemoveAt(index);
                QuickButtons.Insert(index, quickButton);
            }
            else {
                QuickButtons.Add(quickButton);
            }
            _storage.SaveObject(SettingsKeys.QuickButtons, QuickButtons);
        }

        public void DeleteQuickButton(QuickButton quickButton) {
            // Removal uses equality and does nothing if the button is absent, but the collection
            // is still saved.
            QuickButtons.Remove(quickButton);
            _storage.SaveObject(SettingsKeys.QuickButtons, QuickButtons);
        }

        public void SaveQuickButtons(IEnumerable<QuickButton> quickButtons) {
            // Hands the sequence to ReplaceRange on the existing instance, so bindings keep their
            // collection, and then saves the result.
            QuickButtons.ReplaceRange(quickButtons);
            _storage.SaveObject(SettingsKeys.QuickButtons, QuickButtons);
        }
    }
}
