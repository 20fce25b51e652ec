using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Service;

/// <summary>
/// Device settings that extend the shared settings and raise change notifications.
/// </summary>
public interface ISettingsData : CYLATRO.MobileApp.Shared.Core.Service.ISettingsData, INotifyPropertyChanged
{
    MobileServer CurrentMobileServer { get; set; }

    ObservableCollection<MobileServer> MobileServers { get; }

    /// <summary>
    /// Used together with AutoBoxenBestaetigungEnabled for the automatic box confirmation.
    /// </summary>
    int BoxenBestaetigungDuration { get; set; }

    bool AutoBoxenBestaetigungEnabled { get; set; }

    BluetoothDeviceDescription LatestBluetoothDevice { get; set; }

    bool BluetoothAutoConnectionEnabled { get; set; }

    /// <summary>
    /// Wenn wahr, wird jede Eingabe mit einem Akkustischen Signal bestätigt.
    /// </summary>
    bool SpeakerEnabled { get; set; }

    /// <summary>
    /// Wenn der Scanner einen Code beim Scannen versteht, wird dies mit diesem akkustischen Signal bestätigt.
    /// </summary>
    bool ControlSoundEnabled { get; set; }

    /// <summary>
    /// Wenn diese Funktion aktiv ist, wird wenn eine Eingabe abgeschlossen ist bzw. die Eingabe ein Ende erreicht bzw. der Server die Eingabe
    /// verarbeitet hat, diese mit einem Akkustischen Signal bestätigt.
    /// </summary>
    bool ReadySoundEnabled { get; set; }

    /// <summary>
    /// Wenn diese Funktion aktiv ist, wird im Falle eines Fehlers dies mit einem akkustischen Signal angezeigt.
    /// </summary>
    bool ErrorSoundEnabled { get; set; }

    /// <summary>
    /// Wenn diese Funktion aktiv ist, werden Seriennummern bei deren "letztmaligem" Löschen, als finale akkustische Bestätigung ertönen.
    /// bzw als Bestätigung bei anderen eingaben, die mit der Bestätigungstaste akkustisch bestätigt werden.
    /// </summary>

    bool ConfirmationSoundEnabled { get; set; }

    bool KeyboardVisible { get; set; }

    bool QuantityPrefixEnabled { get; set; }

    bool NumPadAutoOpenEnabled { get; set; }

    MengenEingabeLayout EingabeLayout { get; set; }

    CategoryWidget Pickliste { get; }

    DateTimeWidget Paket { get; }

    DateTimeWidget Auftrag { get; }

    Widget Inventur { get; }

    CategoryWidget Versandboxen { get; }

    CategoryWidget Pickwagen { get; }

    NachschubSortierung NachschubSortierung { get; set; }

    SortDirection NachschubSortierungReihenfolge { get; set; }

    /// <summary>
    /// NumberOfIdentifiers, IdentifierHandling and IdentifierRange make up one group of settings
    /// and are meant to be changed together.
    /// </summary>
    int NumberOfIdentifiers { get; set; }

    IdentifierHandling IdentifierHandling { get; set; }

    int IdentifierRange { get; set; }

    /// <summary>
    /// These two flags control replenishment: place sorting by storage date and MHD handling.
    /// </summary>
    bool NachschubPlatzSortEinlagerungsdatumEnabled { get; set; }

    bool NachschubMhdEnabled { get; set; }

    bool SendDiagnosticsAnonymous { get; set; }

    /// <summary>
    /// Verwendung der Kamera als Scanner
    /// </summary>
    bool IsCameraAsScannerAvailable { get; }

    /// <summary>
    /// Automatisches starten des Camscans
    /// </summary>
    bool AutoCamScanEnabled { get; set; }

    /// <summary>
    /// Dauer für das automatische starten des Camscans
    /// </summary>
    int AutoCamScanDuration { get; set; }

    /// <summary>
    /// Separate from AutoCamScanEnabled: this one turns camera scanning itself on, the other starts
    /// it automatically.
    /// </summary>
    bool CamScanEnabled { get; set; }

    /// <summary>
    /// Letzter eingestellter Suchtyp für die InfoView
    /// </summary>
    SearchTypeId InfoSearchType { get; set; }

    /// <summary>
    /// Letzter eingestellter Suchauswahl für die InfoView
    /// </summary>
    SearchOptionId InfoSearchOption { get; set; }

    /// <summary>
    /// Letzter eingestellter Suchauswahl für die Warenbuchung
    /// </summary>
    SearchOptionId BuchungSearchOption { get; set; }

    /// <summary>
    /// Letzter eingestellter Suchtyp für die RetoureView
    /// </summary>
    SearchTypeId RetoureSearchType { get; set; }

    /// <summary>
    /// Letzter eingestellter Suchauswahl für die RetoureView
    /// </summary>
    SearchOptionId RetoureSearchOption { get; set; }

    /// <summary>
    /// Herstellerlogo sichtbar
    /// </summary>
    bool HerstellerLogoVisible { get; set; }

    /// <summary>
    /// Größe des Herstellerlogos auf dem Display
    /// </summary>
    int HerstellerLogoSize { get; set; }

    /// <summary>
    /// Opacity des Herstellerlogos auf dem Display
    /// </summary>
    int HerstellerLogoOpacity { get; set; }

    /// <summary>
    /// Die Liste nach PL-Vorlage filtern
    /// </summary>
    bool IsSetMatchPicklistenVorlageFilter { get; set; }

    /// <summary>
    /// Die Liste nach MHD filtern
    /// </summary>
    bool IsSetMhdFilter { get; set; }

    /// <summary>
    /// Sortierung Picklisten
    /// </summary>
    PicklisteSortierung PicklistenSortierung { get; set; }

    /// <summary>
    /// Bilder werden in Galerie gespeichert
    /// </summary>
    bool SaveToGaleryEnabled { get; set; }

    /// <summary>
    /// Die Suche nach Boxen soll aktiv sein
    /// </summary>
    bool SearchBoxEnabled { get; set; }

    /// <summary>
    /// Den letzten AutoStore Port anzeigen
    /// </summary>
    bool RememberAutoStorePort { get; set; }

    /// <summary>
    /// Id des letzten AutoStore Ports
    /// </summary>
    int AutoStorePortId { get; set; }

    /// <summary>
    /// Es wird angezeigt wann wir uns in welches Lager befinden wenn wir im KOmmissionierungsprozess sind
    /// </summary>
    bool BroadcastLagerPlatzInKommissionierung { get; set; }

    /// <summary>
    /// Vibration bei eine signalhafte Erfolgsmeldung
    /// </summary>
    bool IsVibrationEnabled { get; set; }

    /// <summary>
    /// Startet den AutoFocus
    /// </summary>
    bool AutoFocusEnabled { get; set; }

    /// <summary>
    /// Zustand der Signalhaften Erfolgsmeldung
    /// </summary>
    BuchungSuccessBroadcastOption BuchungSuccessBroadcast { get; set; }

    /// <summary>
    /// Schnellbuchungsbuttons zur Nutzung auf der Pickungsseite.
    /// </summary>
    public ObservableRangeCollection<QuickButton> QuickButtons { get; }

    /// <summary>
    /// True when at least one server is stored; HasMobileServerWithToken also requires a stored
    /// login token.
    /// </summary>
    bool HasMobileServer();

    bool HasMobileServerWithToken();

    void SaveMobileServer(MobileServer mobileServer);

    /// <summary>
    /// These setters change only the current server entry; CurrentMobileServer must be set before
    /// they are called.
    /// </summary>
    void SetCurrentMobileServerToken(string token);
    void SetCurrentMobileServerLastLoginUserName(string userName);
    void SetCurrentMobileServerUserContactDetails(BenutzerContactDetails contactDetails);
    /// <summary>
    /// The culture name must not be null; it is stored per user id.
    /// </summary>
    void SetCurrentMobileServerCultureInfoNameForUserId([CYLATRO.MobileApp.Shared.Core.Properties.NotNull] string cultureInfoName, int userId);

    void SetCurrentMobileServerVersion(string version);

    void RemoveMobileServer(MobileServer mobileServer);

    /// <summary>
    /// Compares the stored version of the current server with minVersion to decide whether a
    /// feature can be used.
    /// </summary>
    bool CurrentMobileServerVersionIsAtLeast(System.Version minVersion);

    /// <summary>
    /// The sort number gives the position of a storage type in the pick order;
    /// SetPickHandleSortNumber moves it to newIndex.
    /// </summary>
    int GetPickHandleSortNumber(Model.Artikel.ArtikelSpeicherType typeId);
    IList<Model.Artikel.ArtikelSpeicherType> GetAllPickHandleSorted();

    /// <summary>
    /// Loads the settings from device storage and replaces the values held in memory.
    /// </summary>
    void LoadFromStorage();

    void SetPickHandleSortNumber(Model.Artikel.ArtikelSpeicherType typeId, int newIndex);

    /// <summary>
    /// Replaces the settings with the given key-value pairs.
    /// </summary>
    void SetAllSettings(Dictionary<string, object> newSettings);

    /// <summary>
    /// Sendet allen Clients mit der gleichen Broadcast-Gruppe einen neuen Zustand der Mengeneingabe
    /// </summary>
    bool BroadcastMengenEingabeModeInfo(MengenEingabeMode value, string username);

    /// <summary>
    /// Change the quick buttons stored for the pick page; SaveQuickButtons stores a whole set at
    /// once.
    /// </summary>
    void SaveQuickButton(QuickButton quickButton);
    
    void DeleteQuickButton(QuickButton quickButton);
    
    void SaveQuickButtons(IEnumerable<QuickButton> quickButtons);
}
