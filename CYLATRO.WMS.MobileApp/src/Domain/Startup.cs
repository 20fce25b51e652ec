/*
 * Drives the login screen. It tracks the selected mobile server through SettingsData, loads that
 * server's users with FindAllBenutzerServiceRequest, picks CurrentUser from the result and passes
 * login calls to IAuthorizationDomain. The constructor subscribes to three sources: the
 * SettingsData server-change event, the MobileServers collection and the request's success event.
 * Dispose removes all three before base disposal. Picking another server clears the loaded users
 * and starts a new load. It also sets a placeholder user that holds only the last login name,
 * which the success handler later replaces with the loaded entry.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using System;
using System.Collections.Specialized;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public sealed class Startup : MobileServerDomain, IStartupDomain
    {
        private readonly IAuthorizationDomain _authorizationDomain;
        private readonly IUserState _userState;

        /// <summary>
        /// Starts as an empty Benutzer, so CurrentUser is non-null until the success handler may
        /// set it to null.
        /// </summary>
        private Benutzer _currentUser;

        public Startup(
            ISettingsData settingsData,
            ITestIpServiceRequest testIpServiceRequest,
            IUserState userState,
            ILogger logger,
            IAuthorizationDomain authorizationDomain,
            IFindAllBenutzerServiceRequest findAllBenutzerServiceRequest,
            IGetCertificateInfoServiceRequest certificateInfoServiceRequest,
            ILocalizationProvider localizationProvider
            ) : base(testIpServiceRequest, settingsData, logger, certificateInfoServiceRequest, localizationProvider)
        {
            this.FindAllBenutzerServiceRequest = findAllBenutzerServiceRequest ?? throw new ArgumentNullException(nameof(findAllBenutzerServiceRequest));
            this._userState = userState ?? throw new ArgumentNullException(nameof(userState));
            this._authorizationDomain = authorizationDomain ?? throw new ArgumentNullException(nameof(authorizationDomain));

            this._currentUser = new Benutzer();

            this.SettingsData.OnCurrentMobileServerChanged += this.SettingsData_OnCurrentMobileServerChanged;

            // Only the collection instance that exists at construction time is observed.
            if (this.SettingsData.MobileServers != null)
            {
                this.SettingsData.MobileServers.CollectionChanged += this.SettingsData_MobileServers_CollectionChanged;
            }

            this.FindAllBenutzerServiceRequest.OnSucceeded += this.FindAllBenutzerServiceRequest_OnSucceeded;
        }

        public event Action OnMobileServerSelected;
        public event Action OnSettingsSelected;

        public IFindAllBenutzerServiceRequest FindAllBenutzerServiceRequest { get; }

        public Benutzer CurrentUser
        {
            get => this._currentUser;
            set => this.Set(ref this._currentUser, value);
        }

        public MobileApp.Model.MobileServer SelectedMobileServer
        {
            get
            {
                // Matches by Identifier instead of by reference, so a different object with the
                // same Identifier counts as the current server; with no match the result is null.
                return this.SettingsData.MobileServers.FirstOrDefault(x => x.Identifier == this.SettingsData.CurrentMobileServer?.Identifier);
            }
            set
            {
                // Picking the server that is already current changes nothing and does not reload
                // the users.
                if (this.SettingsData.CurrentMobileServer?.Identifier == value.Identifier)
                {
                    return;
                }

                this.SettingsData.CurrentMobileServer = value;

                this.OnPropertyChanged(nameof(this.SelectedMobileServer));

                // Drops the previous server's users before the new load, so the success handler
                // never matches against the old list.
                this.FindAllBenutzerServiceRequest.ResultList?.Clear();

                this.GetUsers();

                // Only the login name is set; when the list arrives, this user is matched with the
                // loaded users by login name and replaced with the loaded entry.
                this.CurrentUser = new Benutzer { LoginName = value.LastLoginUserName };
            }
        }

        public override void SaveMobileServerInProcess()
        {
            this.SettingsData.SaveMobileServer(this.MobileServerInProcess);
            // The saved server also becomes the current one before OnMobileServerSelected is
            // raised.
            this.SettingsData.CurrentMobileServer = this.MobileServerInProcess;

            this.OnMobileServerSelected?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            // Mirrors the constructor's three subscriptions; the MobileServers check matches the
            // one made when subscribing.
            this.SettingsData.OnCurrentMobileServerChanged -= this.SettingsData_OnCurrentMobileServerChanged;

            if (this.SettingsData.MobileServers != null)
            {
                this.SettingsData.MobileServers.CollectionChanged -=
                    this.SettingsData_MobileServers_CollectionChanged;
            }

            this.FindAllBenutzerServiceRequest.OnSucceeded -= this.FindAllBenutzerServiceRequest_OnSucceeded;

            base.Dispose(disposing);
        }

        private void SettingsData_OnCurrentMobileServerChanged()
        {
            this.FindAllBenutzerServiceRequest.ResultList?.Clear();
            // An empty Benutzer has no LoginName, so the next successful load falls back to the
            // server's last login name.
            this.CurrentUser = new Benutzer();

            this.OnMobileServerSelected?.Invoke();
        }

        private void SettingsData_MobileServers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The getter searches MobileServers, so any change to the list may change its result.
            this.OnPropertyChanged(nameof(this.SelectedMobileServer));
        }

        /// <summary>
        /// Picks a user in three steps: the last login of the current server if no user is set yet,
        /// then a loaded user with CurrentUser's login name, and finally the first user. An empty
        /// list leaves CurrentUser null.
        /// </summary>
        private void FindAllBenutzerServiceRequest_OnSucceeded()
        {
            // Example with loaded users [a, b]: if no user is set and the last login is "b", step
            // one picks b, step two finds b again and step three is skipped. If the last login is
            // "x", step one yields null, step two is skipped and step three picks a.
            var serviceRequestResultList = this.FindAllBenutzerServiceRequest.ResultList;
            if (serviceRequestResultList != null)
            {
                if (this.CurrentUser?.LoginName == null)
                {
                    var lastLoginUserName = this.SettingsData?.CurrentMobileServer?.LastLoginUserName;
                    if (lastLoginUserName != null)
                    {
                        // With no match this sets CurrentUser to null, which the third step then
                        // catches.
                        this.CurrentUser = serviceRequestResultList.FirstOrDefault(u => u.LoginName == lastLoginUserName);
                    }
                }

                if (this.CurrentUser?.LoginName != null)
                {
                    // Replaces a placeholder that holds only a login name with the matching loaded
                    // instance, or with null if that login name is not in the list.
                    this.CurrentUser = serviceRequestResultList.FirstOrDefault(u => u.LoginName == this.CurrentUser.LoginName);
                }

                // if CurrentUser couldn't get automatically set
                if (this.CurrentUser?.LoginName == null)
                {
                    this.CurrentUser = serviceRequestResultList.FirstOrDefault();
                }
            }
        }

        public void Login(string password)
        {
            // Needs CurrentUser to be set; after an empty user list it is null.
            this._authorizationDomain.Login(this.CurrentUser.LoginName, password);
        }

        public void AuthorizeByToken()
        {
            this._authorizationDomain.LoginByAuthorizationToken();
        }

        public void GetUsers()
        {
            // Results arrive later through OnSucceeded, where CurrentUser is chosen.
            this.FindAllBenutzerServiceRequest.Refresh();
        }

        public void SelectSettings()
        {
            this.OnSettingsSelected?.Invoke();
        }
    }
}
