/*
 * Holds the logged-in user's session data: key, name, LagerName, rights, licences, warehouse
 * options and server feature flags. From these it derives which app functions are available. Every
 * field sits behind one lock object. Login and Logout take that lock and then call the setters,
 * which take it again; because C# locks are reentrant, no other thread's getter runs in the middle
 * of a session change. Every Is...Available property except IsCameraAsScannerAvailable goes
 * through HasRight. HasRight picks the WMS or Packtisch right depending on Options.IsWmsLager, so
 * these properties are false until Rechte and Options are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer
{
    public class UserState : ObservableObject, IUserState
    {
        /// <summary>
        /// Shared by all getters and setters and by Login, Logout and HasRight. Nested acquisition
        /// on the same thread is fine because lock is reentrant.
        /// </summary>
        private readonly object _lockObject = new object();
        
        private string _username;
        private string _firma;
        private bool _isLoggedIn;
        private List<Berechtigung.MobileRechtKey> _rechte;
        private ClientWarenLagerOptions _options;
        private ClientLizenzen _lizenzen;
        private int? _userKey;
        private List<FeatureFlags> _featureFlags;

        public int? UserKey
        {
            get 
            {
                lock (_lockObject)
                {
                    return _userKey;
                }
            }
            // UserKey, Username and IsLoggedIn have private setters, so only Login and Logout
            // change them.
            private set
            {
                lock (_lockObject)
                {
                    Set(ref _userKey, value);
                }
            }
        }

        public string Username
        {
            get 
            {
                lock (_lockObject)
                {
                    return _username;
                }
            }
            private set 
            {
                lock (_lockObject)
                {
                    Set(ref _username, value);
                }
            }
        }

        public string LagerName
        {
            get 
            {
                lock (_lockObject)
                {
                    return _firma;
                }
            }
            set 
            {
                lock (_lockObject)
                {
                    Set(ref _firma, value);
                }
            }
        }

        public bool IsLoggedIn
        {
            get 
            {
                lock (_lockObject)
                {
                    return _isLoggedIn;
                }
            }
            private set
            {
                lock (_lockObject)
                {
                    Set(ref _isLoggedIn, value);
                }
            }
        }

        public List<Berechtigung.MobileRechtKey> Rechte
        {
            // The lock covers only reading or replacing the list reference. The getter returns the
            // stored list itself, not a copy.
            get 
            {
                lock (_lockObject)
                {
                    return _rechte;
                }
            }
            set 
            {
                lock (_lockObject)
                {
                    Set(ref _rechte, value);
                }
            }
        }

        public ClientLizenzen Lizenzen
        {
            get
            {
                lock (_lockObject)
                {
                    return _lizenzen;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    Set(ref _lizenzen, value);
                }
            }
        }

        public ClientWarenLagerOptions Options
        {
            get
            {
                lock (_lockObject)
                {
                    return _options;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    Set(ref _options, value);
                }
            }
        }
        
        public List<FeatureFlags> FeatureFlags
        {
            get
            {
                lock (_lockObject)
                {
                    return _featureFlags;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    Set(ref _featureFlags, value);
                }
            }
        }

        /// <summary>
        /// Properties given two keys check the WMS key in a WMS warehouse and the Packtisch key in
        /// any other.
        /// </summary>
        public bool IsInformationenAvailable => HasRight(Berechtigung.MobileRechtKey.InfoDialog, Berechtigung.MobileRechtKey.PacktischInfoDialog);
        public bool IsMinusbuchungAvailable => HasRight(Berechtigung.MobileRechtKey.Minusbuchung, Berechtigung.MobileRechtKey.PacktischMinusbuchung);
        public bool IsPlusbuchungAvailable => HasRight(Berechtigung.MobileRechtKey.Plusbuchung, Berechtigung.MobileRechtKey.PacktischPlusbuchung);
        /// <summary>
        /// Only a WMS key is passed here, so the non-WMS behaviour follows the default-value lookup
        /// described at HasRight.
        /// </summary>
        public bool IsUmlagerungAvailable => HasRight(Berechtigung.MobileRechtKey.Umlagerung) && HasLizenz(MdeLizenz.Umlagerung);
        public bool IsSammelumlagerungAvailable => HasRight(Berechtigung.MobileRechtKey.SammelUmlagerung) && HasLizenz(MdeLizenz.SammelumlagerungPlatz);
        public bool IsNachschubAvailable => HasRight(Berechtigung.MobileRechtKey.Nachschub) && HasLizenz(MdeLizenz.Nachschub);
        public bool IsEinlagerungAvailable => HasRight(Berechtigung.MobileRechtKey.Einlagerung) && HasLizenz(MdeLizenz.Einlagerung);
        public bool IsWareneingangAvailable => HasRight(Berechtigung.MobileRechtKey.Wareneingang, Berechtigung.MobileRechtKey.PacktischWareneingang);
        public bool IsFreierWareneingangAvailable => HasRight(Berechtigung.MobileRechtKey.FreierWareneingang, Berechtigung.MobileRechtKey.PacktischFreierWareneingang) && HasLizenz(MdeLizenz.FreierWareneingang);
        /// <summary>
        /// Needs the right plus an active shipping process in Options; no licence is checked on
        /// this path.
        /// </summary>
        public bool IsSammelkommissionierungAvailable => HasRight(Berechtigung.MobileRechtKey.Sammelkommissionierung, Berechtigung.MobileRechtKey.PacktischSammelkommissionierung) && IsSammelKommissionierungActive;
        /// <summary>
        /// IsVersandboxenActive already requires the BoxenFuellen licence.
        /// </summary>
        public bool IsBoxenFuellenAvailable => HasRight(Berechtigung.MobileRechtKey.BoxenFuellen) && IsVersandboxenActive;
        public bool IsRollendeKommissionierungAvailable => HasRight(Berechtigung.MobileRechtKey.RollendeKommissionierung) && IsRollendeKommissionierungActive;
        public bool IsInventurAvailable => HasRight(Berechtigung.MobileRechtKey.Inventur, Berechtigung.MobileRechtKey.PacktischInventur);
        public bool IsArtikelzustandAvailable => HasRight(Berechtigung.MobileRechtKey.Artikelzustand, Berechtigung.MobileRechtKey.PacktischArtikelzustand);
        public bool IsRetoureAvailable => HasRight(Berechtigung.MobileRechtKey.Retoure, Berechtigung.MobileRechtKey.PacktischRetoure);
        public bool IsSammelKommissionierungActive
        {
            get
            {
                // Null Options, as after Logout, makes the process count as inactive.
                if (Options == null)
                {
                    return false;
                }

                return Options.IstVersandprozessEazyShippingAktiv || Options.IstVersandboxenProzessAktiv;
            }
        }
        public bool IsVersandboxenActive
        {
            get
            {
                if (Options == null)
                {
                    return false;
                }

                return Options.IstVersandboxenProzessAktiv && HasLizenz(MdeLizenz.BoxenFuellen);
            }
        }
        public bool IsRollendeKommissionierungActive
        {
            get
            {
                if (Options == null)
                {
                    return false;
                }

                // Either RoKo process option is enough, but the RollendeKommissionierung licence
                // is required in both cases.
                return (Options.IstVersandboxenProzessmitRoKoAktiv || Options.IstVersandprozessRoKoAktiv) && HasLizenz(MdeLizenz.RollendeKommissionierung);
            }
        }
        /// <summary>
        /// Constant, independent of any user data.
        /// </summary>
        public bool IsCameraAsScannerAvailable => true;
        public bool IsMengenEingabeEnabled
        {
            get
            {
                // Defaults to enabled. Only a WMS warehouse requires the MengeneingabeEnabled
                // right, so with null Options or a non-WMS warehouse the result is true.
                if (Options == null)
                {
                    return true;
                }

                if (Options.IsWmsLager)
                {
                    return HasRight(Berechtigung.MobileRechtKey.MengeneingabeEnabled);
                }

                return true;
            }
        }

        /// <summary>
        /// Needs the NachschubProduktion right together with the Produktion licence.
        /// </summary>
        public bool IsNachschubProduktionAvailable => HasRight(Berechtigung.MobileRechtKey.NachschubProduktion ) && HasLizenz(MdeLizenz.Produktion);

        public bool HasLizenz(MdeLizenz lizenz)
        {
            // False while no licences are loaded. Otherwise true when ProzessLizenzen contains the
            // given licence.
            if (Lizenzen == null)
            {
                return false;
            }

            return Lizenzen.ProzessLizenzen.Any(l => l == lizenz);
        }

        public void Login(int? key, string username)
        {
            lock (_lockObject)
            {
                // UserKey is set before the null check on username. A null username therefore
                // throws with UserKey already changed and IsLoggedIn left as it was.
                UserKey = key;
                Username = username ?? throw new ArgumentNullException(nameof(username));
                IsLoggedIn = true;
            }
        }

        public void Logout()
        {
            // Resets every field to null or false inside one lock hold, so no getter on another
            // thread runs between the individual resets.
            lock (_lockObject)
            {
                UserKey = null;
                Username = null;
                IsLoggedIn = false;
                Rechte = null;
                Lizenzen = null;
                Options = null;
                LagerName = null;
                FeatureFlags = null;
            }
        }

        public bool HasRight(Berechtigung.MobileRechtKey wmsRechtKey, Berechtigung.MobileRechtKey? packtischRechtKey = null)
        {
            lock (_lockObject)
            {
                // False until both Rechte and Options are set.
                if ((Rechte == null || Options == null))
                {
                    return false;
                }

                // A WMS warehouse checks wmsRechtKey, any other warehouse checks
                // packtischRechtKey. When packtischRechtKey is omitted, GetValueOrDefault turns
                // null into the enum's default value, and that value is looked up in Rechte
                // instead.
                return Options.IsWmsLager
                    ? Rechte.Any(recht => recht == wmsRechtKey) 
                    : Rechte.Any(recht => recht == packtischRechtKey.GetValueOrDefault());
            }
        }

        public bool HasMhdLizenz()
        {
            // False when no licences are loaded.
            return Lizenzen?.MhdChargenSeriennummernLizenz ?? false;
        }

        public bool CanServerSupportFeature(params FeatureFlags[] requiredFeatureFlags)
        {
            // True only when FeatureFlags contains every requested flag. A null FeatureFlags fails
            // each check, yet an empty argument list yields true because All over no items is
            // true.
            return requiredFeatureFlags.All(feature => FeatureFlags?.Contains(feature) ?? false);
        }
    }
}
