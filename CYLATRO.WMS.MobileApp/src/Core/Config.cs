namespace CYLATRO.WMS.MobileApp.Core
{
    using System;
    using System.Globalization;
    using CYLATRO.MobileApp.Shared.Core.Model;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

    /// <summary>
    /// Defaultkonfigurationswerte
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Timeout, mit der der Server erreichbar sein muss (in Millisek.)
        /// </summary>
        public const int ConnectTimeoutDefault = 30000;

        /// <summary>
        /// Untergrenze für Timeout Server (in Millisek.)
        /// </summary>
        public const int ConnectTimeoutMin = 1000;

        /// <summary>
        /// Defaultwert für Statusanzeige Boxenbestätigung (in Millisek.)
        /// </summary>
        public const int BoxenBestaetigungDurationDefault = 5000;

        /// <summary>
        /// Untergrenze für Statusanzeige Boxenbestätigung (in Millisek.)
        /// </summary>
        public const int BoxenBestaetigungDurationMin = 1000;

        /// <summary>
        /// Defaultkonfigurationswert: Sind Hinweistöne bei der Arbeit mit der App (z.B. Handheld Buch-OK) aktiviert?
        /// </summary>
        public const bool IsSpeakerEnabledDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Ist die automatische Bluetooth-Verbindung aktiviert?
        /// </summary>
        public const bool IsBluetoothAutoConnectEnabledDefault = false;

        /// <summary>
        /// Defaultkonfigurationswert: Ist Autofocus auf Mengenfeld beim Anlegen/Buchen von Artikeln aktiviert?
        /// </summary>
        public const bool IsAutoFocusEnabledDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Ist die Bildschirmtastatur eingeblendet?
        /// </summary>
        public const bool IsKeyboardVisibleDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Sind Klick- und Bestätigungstöne eingeschaltet?
        /// </summary>
        public const bool IsControlSoundEnabledDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Ist das "Bereit"-Kommando akustisch vorhanden?
        /// </summary>
        public const bool IsReadySoundEnabledDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Ist die Fehlermeldung akustisch vorhanden?
        /// </summary>
        public const bool IsErrorSoundEnabledDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Ist die Buchung ok akustisch vorhanden?
        /// </summary>
        public const bool IsConfirmationSoundEnabledDefault = true;

        /// <summary>
        /// Vorbelegung mit Nummer in der MengenEingabe PopUp-View?
        /// </summary>
        public const bool IsQuantityPrefixEnabledDefault = true;

        /// <summary>
        /// Default-Wert: Menge-Eingabe soll automatisch bei Aufwärtsbuchungen geöffnet werden?
        /// </summary>
        public const bool IsNumPadAutoOpenEnabledDefault = false;

        /// <summary>
        /// Minimum time in milliseconds that the waiting dialog should not be displayed
        /// </summary>
        public const int TimeInMillisecoundsWaitingDialogShouldNotBeDisplayed = 1000;
        
        /// <summary>
        /// Minimum time in milliseconds that the waiting dialog should be displayed
        /// </summary>
        public const int MinTimeInMillisecoundsWaitingDialogShouldBeDisplayed = 1 * 1000;

        /// <summary>
        /// Defaultkonfigurationswert: Standardlayout MengenEingabe
        /// </summary>
        public const MengenEingabeLayout MengenEingabeLayoutDefault = MengenEingabeLayout.Layout1;

        /// <summary>
        /// Defaultkonfigurationswert NachschubSortierung
        /// </summary>
        public const NachschubSortierung NachschubSortierungDefault = NachschubSortierung.Lagerplatzsortierung;

        /// <summary>
        /// Defaultkonfigurationswert NachschubSortierung Reihenfolge
        /// </summary>
        public const SortDirection NachschubSortierungReihenfolgeDefault = SortDirection.Asc;

        /// <summary>
        /// Defaultkonfigurationswert InfoSearchType
        /// </summary>
        public const SearchTypeId InfoSearchTypeDefault = SearchTypeId.Artikel;

        /// <summary>
        /// Defaultkonfigurationswert InfoSearchOption
        /// </summary>
        public const SearchOptionId InfoSearchOptionDefault = SearchOptionId.Gleich;

        /// <summary>
        /// Defaultkonfigurationswert: Modus für Bugreport versenden
        /// </summary>
        public const BugReportSendMode BugReportSendModeDefault = BugReportSendMode.Never;

        /// <summary>
        /// Defaultkonfigurationswert HerstellerLogoSize
        /// </summary>
        public const int HerstellerLogoSizeDefault = 3;

        /// <summary>
        /// Defaultkonfigurationswert HerstellerLogoOpacity
        /// </summary>
        public const int HerstellerLogoOpacityDefault = 7;

        /// <summary>
        /// Defaultkonfigurationswert RetoureSearchType
        /// </summary>
        public const SearchTypeId RetoureSearchTypeDefault = SearchTypeId.Auftrag;

        /// <summary>
        /// Defaultkonfigurationswert RetoureSearchOption
        /// </summary>
        public const SearchOptionId RetoureSearchOptionDefault = SearchOptionId.Gleich;

        /// <summary>
        /// Defaultkonfigurationswert Pickfelder-Identifikation
        /// </summary>
        public const IdentifierHandling IdentifierHandlingDefault = IdentifierHandling.First;

        /// <summary>
        /// Defaultkonfigurationswert Range für alle-Pickfelder-Identifikation
        /// </summary>
        public const int IdentifierRangeDefault = 2;

        /// <summary>
        /// Defaultkonfigurationswert PicklistenSortierung
        /// </summary>
        public const PicklisteSortierung PicklisteSortierungDefault = PicklisteSortierung.Artikelnummer;

        /// <summary>
        /// Defaultkonfigurationswert: Fotos in die Galerie speichern
        /// </summary>
        public const bool SaveToGaleryEnabledDefault = true;

        /// <summary>
        /// Defaultkonfigurationswert: Suchfeld in Suchformular als Boxeingabefeld verwenden
        /// </summary>
        public const bool SearchBoxEnabledDefault = false;

        /// <summary>
        /// Defaultkonfigurationswert: Merken der AutoStore-Port vorher abfragen
        /// </summary>
        public const bool RememberAutoStorePortDefault = false;

        /// <summary>
        /// Defaultkonfigurationswert: Merken der vorher abgefragten AutoStore-Port
        /// </summary>
        public const int AutoStorePortIdDefault = 0;

        /// <summary>
        /// Defaultkonfigurationswert: Dauer der Anzeige im Barcodescan-Kameraview
        /// </summary>
        public const int AutoCamScanDurationDefault = 3000;

        /// <summary>
        /// Defaultkonfigurationswert: Broadcasten der Artikel Positionen in Kommissionierung
        /// </summary>
        public const bool BroadcastLagerPlatzInKommissionierungDefault = false;

        /// <summary>
        /// Standardkonfigurationswert: Vibration wird verwendet
        /// </summary>
        public const bool IsVibrationEnabledDefault = true;

        /// <summary>
        /// Standardkonfigurationswert: Welche Informationen für Fokus-System-Umstellung sollen gebroadcastet werden
        /// </summary>
        public const BuchungSuccessBroadcastOption BuchungSuccessBroadcastDefault = BuchungSuccessBroadcastOption.Bin;

        /// <summary>
        /// Standardkonfigurationswert: Anzahl vom verfügbaren Identifier
        /// </summary>
        public const int NumberOfIdentifiersDefault = 3;

        /// <summary>
        /// Formats DateTime for display
        /// </summary>
        /// <param name="date">Date</param>
        /// <returns>string</returns>
        public static string DateToString(DateTime date)
        {
            // Uses the device's current culture, so the same date can read differently on two
            // handhelds and the result is meant for display, not for parsing or storage.
            return date.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Schlüssel für gespeicherte Einstellungen
        /// </summary>
        public static class StorageKeys
        {
            /// <summary>
            /// These strings are the names under which settings already sit in device storage;
            /// renaming a value orphans the stored setting and the user falls back to the default.
            /// </summary>
            public const string MobileServers = "MobileServers";
            public const string CurrentMobileServer = "CurrentMobileServer";
            /// <summary>
            /// Holds the value for which ConnectTimeoutDefault (30000 ms) is the default and
            /// ConnectTimeoutMin (1000 ms) the lower bound.
            /// </summary>
            public const string ConnectionTimeout = "ConnectionTimeout";
            /// <summary>
            /// Holds the value for which BoxenBestaetigungDurationDefault (5000 ms) is the default
            /// and BoxenBestaetigungDurationMin (1000 ms) the lower bound.
            /// </summary>
            public const string BoxenBestaetigungDuration = "BoxenBestaetigungDuration";
            public const string AutoBoxenBestaetigung = "AutoBoxenBestaetigung";
            public const string BluetoothAutoConnectionEnabled = "BluetoothAutoConnectionEnabled";
            public const string AutoFocusEnabled = "AutoFocusEnabled";
            public const string SpeakerEnabled = "SpeakerEnabled";
            public const string ControlSoundEnabled = "ControlSoundEnabled";
            public const string ReadySoundEnabled = "ReadySoundEnabled";
            public const string ErrorSoundEnabled = "ErrorSoundEnabled";
            public const string ConfirmationSoundEnabled = "ConfirmationSoundEnabled";
            public const string KeyboardVisible = "KeyboardVisible";
            public const string QuantityPrefixEnabled = "QuantityPrefixEnabled";
            public const string LatestBluetoothDevice = "LatestBluetoothDevice";
            public const string NumPadAutoOpenEnabled = "NumPadAutoOpenEnabled";
            public const string EingabeLayout = "EingabeLayout";
            public const string Pickliste = "Pickliste";
            public const string Paket = "Paket";
            public const string Auftrag = "Auftrag";
            public const string Inventur = "Inventur";
            public const string Versandboxen = "Versandboxen";
            public const string Pickwagen = "Pickwagen";
            public const string NachschubSortierung = "NachschubSortierung";
            public const string NachschubSortierungReihenfolge = "NachschubSortierungReihenfolge";
            public const string NachschubPlatzSortEinlagerungsdatumEnabled = "NachschubPlatzSortEinlagerungsdatumEnabled";
            public const string NachschubMhdEnabled = "NachschubMhdEnabled";
            /// <summary>
            /// The stored key differs from the constant's name; keep the string as it is so
            /// existing saved choices are still found.
            /// </summary>
            public const string SendDiagnosticsAnonymous = "FeedbackSendAnonymisedEnabled";
            public const string AutoCamScanEnabled = "AutoCamScanEnabled";
            public const string CamScanEnabled = "CamScanEnabled";
            /// <summary>
            /// Holds the value defaulting to AutoCamScanDurationDefault, 3000 ms.
            /// </summary>
            public const string AutoCamScanDuration = "AutoCamScanDuration";
            public const string InfoSearchType = "InfoSearchType";
            public const string InfoSearchOption = "InfoSearchOption";
            public const string BuchungSearchOption = "BuchungSearchOption";
            public const string HerstellerLogoVisible = "HerstellerLogoVisible";
            public const string HerstellerLogoSize = "HerstellerLogoSize";
            public const string HerstellerLogoOpacity = "HerstellerLogoOpacity";
            public const string BugReportSendMode = "BugReportSendMode";
            public const string RetoureSearchType = "RetoureSearchType";
            /// <summary>
            /// Format template, not a finished key: fill {0} with string.Format, e.g. 2 gives
            /// "PickHandleSortNumber_2". Used as is, every caller would share one entry.
            /// </summary>
            public const string PickHandleSortNumber = "PickHandleSortNumber_{0}";
            /// <summary>
            /// Holds the value defaulting to NumberOfIdentifiersDefault, 3.
            /// </summary>
            public const string NumberOfIdentifiers = "NumberOfIdentifiers";
            public const string IdentifierHandling = "IdentifierHandling";
            public const string RetoureSearchOption = "RetoureSearchOption";
            /// <summary>
            /// Holds the value defaulting to IdentifierRangeDefault, 2.
            /// </summary>
            public const string IdentifierRange = "IdentifierRange";
            public const string IsSetMatchPicklistenVorlageFilter = "IsSetMatchPicklistenVorlageFilter";
            public const string IsSetMhdFilter = "IsSetMhdFilter";
            public const string PicklistenSortierung = "PicklistenSortierung";
            public const string BroadcastedMengenEingabeModeInfos = "BroadcastedMengenEingabeModeInfos";
            public const string SaveToGaleryEnabled = "SaveToGaleryEnabled";
            public const string SearchBoxEnabled = "SearchBoxEnabled";
            public const string RememberAutoStorePort = "RememberAutoStorePort";
            /// <summary>
            /// Holds the value defaulting to AutoStorePortIdDefault, 0, which pairs with
            /// RememberAutoStorePortDefault being false.
            /// </summary>
            public const string AutoStorePortId = "AutoStorePortId";
            public const string BroadcastLagerPlatzInKommissionierung = "BroadcastLagerPlatzInKommissionierung";
            public const string IsVibrationEnabled = "IsVibrationEnabled";
            public const string BuchungSuccessBroadcast = "BuchungSuccessBroadcast";
            public const string QuickButtons = "QuickButtons";
        }
    }
}
