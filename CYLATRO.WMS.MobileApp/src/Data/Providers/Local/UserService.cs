/*
 * Handles user login, session checks, logout and the user list using the data held by
 * DataProvider, running each call through the base class's DelayedTaskAsync with the caller's
 * cancellation token. A successful LoginAsync writes the login name and a fixed token string into
 * SettingsData. AuthorizedAsync later accepts only that token value, and LogoutAsync clears it.
 * Both successful login paths end in GetSessionInfo, which builds the session from the current
 * user, rights, licences, options and version-dependent feature flags.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    /// <summary>
    /// Members used without qualification below, such as DataProvider, SettingsData,
    /// ServiceProvider, GetCurrentUser, CurrentUserName, CheckResult and DelayedTaskAsync, come
    /// from the Service base class.
    /// </summary>
    public class UserService : Service, IUserService
    {
        private readonly ILogger _logger;

        public UserService(
                ISettingsData settingsData,
                ILocalizationProvider localizationProvider,
                IServiceProvider serviceProvider,
                ILogger logger)
            : base(serviceProvider, settingsData, localizationProvider)
        {
            // A null logger fails at construction rather than at the first log call.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Builds the session returned by LoginAsync and AuthorizedAsync. Each feature flag is
        /// added independently when the server version status is at or above its own threshold.
        /// </summary>
        private SessionInfo GetSessionInfo()
        {
            var user = GetCurrentUser();
            var featureFlags = new List<FeatureFlags>();

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportArtikelInfoByLagerplatzName)
            {
                featureFlags.Add(FeatureFlags.ArtikelInfoByLagerplatzName);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportDeleteOffenerAuswertung)
            {
                featureFlags.Add(FeatureFlags.DeleteRetoureResult);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportParallelPicking)
            {
                featureFlags.Add(FeatureFlags.ParallelPicken);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportPicklistenInBearbeitung)
            {
                featureFlags.Add(FeatureFlags.PicklistenInBearbeitung);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportTeilmengenNeuReservieren)
            {
                featureFlags.Add(FeatureFlags.TeilmengenNeuReservieren);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportLieferavis)
            {
                featureFlags.Add(FeatureFlags.Lieferavis);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportWareneingangBestellNummerSuche)
            {
                featureFlags.Add(FeatureFlags.WareneingangBestellNummerSuche);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportArtikelnummerUebernehmen)
            {
                featureFlags.Add(FeatureFlags.ArtikelnummerUebernehmen);
            }

            if (DataProvider.ServerVersionStatus >= DevelopmentVersionStatus.SupportRoKoArtikelnummerUebernehmen)
            {
                featureFlags.Add(FeatureFlags.RoKoArtikelnummerUebernehmen);
            }

            // Rights are read for CurrentUserName and their keys are cast to MobileRechtKey.
            // Optionen is filled only when the registered IWarenLagerService is the concrete
            // WarenLagerService, and any other implementation leaves it null. FeatureFlags is null
            // rather than an empty list when no threshold is reached.
            var sessionInfo = new SessionInfo
            {
                BenutzerRechte = DataProvider.GetBenutzerRechte(CurrentUserName())
                    .Select(b => (Berechtigung.MobileRechtKey)b.Key).ToList(),
                Lizenzen = ServiceProvider.GetInstance<ILizenzService>().GetLizenzen(),
                Optionen = ServiceProvider.GetInstance<IWarenLagerService>() is WarenLagerService warenLagerService
                    ? warenLagerService.GetOptionen()
                    : null,
                BenutzerContactDetails = new BenutzerContactDetails
                {
                    Key = user.Key,
                    LoginName = user.LoginName,
                    Name = user.Name
                },
                FeatureFlags = featureFlags.Count > 0 
                    ? featureFlags 
                    : null,
            };

            // A null Optionen counts as unavailable, so AutoStore is initialised only when the
            // options exist and report it as available.
            if (sessionInfo.Optionen?.IsAutoStoreAvailable ?? false)
            {
                DataProvider.InitAutoStore();
            }

            return sessionInfo;
        }

        /// <summary>
        /// Succeeds only when some user's LoginName equals loginName under case-sensitive ordinal
        /// comparison and the password equals a fixed literal. In every other case it logs and
        /// returns null instead of throwing.
        /// </summary>
        public async Task<SessionInfo> LoginAsync(CancellationToken cancellationToken, string loginName, string password)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                if (DataProvider.Users.Any(u => u.LoginName.Equals(loginName)) && password =="pass")
                {
                    SettingsData.SetCurrentMobileServerLastLoginUserName(loginName);
                    SettingsData.SetCurrentMobileServerToken("FakeToken");
                    // The version is stored only when an IApplicationInfo is registered and
                    // returns a non-null value. Otherwise the stored server version stays as it
                    // was.
                    var version = ServiceProvider.GetInstanceOrNull<IApplicationInfo>()?.GetTechnicalVersion();
                    if (version != null)
                    {
                        SettingsData.SetCurrentMobileServerVersion(version);
                    }

                    _logger.Log($"UserService.{nameof(LoginAsync)} {loginName} succeeded");
                    return GetSessionInfo();
                }

                _logger.Log($"UserService.{nameof(LoginAsync)} {loginName} not found");
                return null;
            });
        }

        /// <summary>
        /// A missing current server yields a null token. That fails the comparison and ends in the
        /// invalid-token branch.
        /// </summary>
        public async Task<SessionInfo> AuthorizedAsync(CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                if (SettingsData.CurrentMobileServer?.Token == "FakeToken")
                {
                    // A token whose user no longer resolves is discarded together with the last
                    // login name, so the next call goes straight to the invalid-token branch.
                    if (GetCurrentUser() == null)
                    {
                        SettingsData.SetCurrentMobileServerLastLoginUserName(null);
                        SettingsData.SetCurrentMobileServerToken(null);
                        _logger.Log($"UserService.{nameof(AuthorizedAsync)} Token exists but {CurrentUserName()} not known" );
                        return null;
                    }
                    _logger.Log($"UserService.{nameof(AuthorizedAsync)} succeeded");
                    return GetSessionInfo();
                }

                _logger.Log($"UserService.{nameof(AuthorizedAsync)} token of {SettingsData.CurrentMobileServer?.Name} invalid");
                return null;
            });
        }

        /// <summary>
        /// Clears only the token and leaves the last login name stored. It returns true in every
        /// case.
        /// </summary>
        public async Task<bool> LogoutAsync(CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                _logger.Log($"UserService.{nameof(LogoutAsync)} succeeded");
                SettingsData.SetCurrentMobileServerToken(null);
                return true;
            });
        }

        public async Task<List<Model.Benutzer.Benutzer>> FindAllBenutzerAsync(
            CancellationToken cancellationToken)
        {
            return await DelayedTaskAsync(cancellationToken, () =>
            {
                // Each entry of DataProvider.Users is converted with an explicit cast, and the
                // list is passed to CheckResult before it is returned.
                var list = DataProvider.Users.Select(b => (Model.Benutzer.Benutzer)b).ToList();
                CheckResult(list);
                return list;
            });
        }
    }
}
