/*
 * Defines the session state of the user who is logged in: identity, selected Lager, rights,
 * licenses, options and server feature flags. It also exposes many read-only Is...Available and
 * Is...Active switches for app functions. It extends INotifyPropertyChanged, so bound views can
 * react when these values change. Login takes a nullable key and a username, and Logout takes
 * nothing.
 */
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer;

public interface IUserState : INotifyPropertyChanged
{
    public int? UserKey { get; }
    public string Username { get; }
    public string LagerName { get; set; }
    public bool IsLoggedIn { get; }
    public List<MobileRechtKey> Rechte { get; set; }
    public ClientLizenzen Lizenzen { get; set; }
    public ClientWarenLagerOptions Options { get; set; }
    public List<FeatureFlags> FeatureFlags { get; set; }

    public bool IsInformationenAvailable { get; }
    public bool IsMinusbuchungAvailable { get; }
    public bool IsPlusbuchungAvailable { get; }
    public bool IsUmlagerungAvailable { get; }
    public bool IsSammelumlagerungAvailable { get; }
    public bool IsNachschubAvailable { get; }
    public bool IsEinlagerungAvailable { get; }
    public bool IsWareneingangAvailable { get; }
    public bool IsFreierWareneingangAvailable { get; }
    public bool IsSammelkommissionierungAvailable { get; }
    public bool IsBoxenFuellenAvailable { get; }
    public bool IsRollendeKommissionierungAvailable { get; }
    public bool IsInventurAvailable { get; }
    public bool IsArtikelzustandAvailable { get; }
    public bool IsRetoureAvailable { get; }
    public bool IsSammelKommissionierungActive { get; }
    public bool IsVersandboxenActive { get; }
    public bool IsRollendeKommissionierungActive { get; }
    public bool IsCameraAsScannerAvailable { get; }
    public bool IsMengenEingabeEnabled { get; }
    public bool IsNachschubProduktionAvailable { get; }
    public void Login(int? key, string username);
    public void Logout();
    /// <summary>
    /// The second right defaults to null, so callers may pass only one key; how both keys combine
    /// is left to the implementation.
    /// </summary>
    public bool HasRight(MobileRechtKey rechtKey, MobileRechtKey? packtischRechtKey = null);
    public bool HasMhdLizenz();
    /// <summary>
    /// With params, callers can pass any number of flags, including none.
    /// </summary>
    bool CanServerSupportFeature(params FeatureFlags[] featureFlags);
}
