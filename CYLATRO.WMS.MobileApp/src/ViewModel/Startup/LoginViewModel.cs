/*
 * Backs the login page: it mirrors the startup domain's users, mobile servers and current user
 * into bindable properties, keeps the language choice in step with the selected user, and forwards
 * login, user refresh and settings to the domain. The constructor builds the language list, the
 * localized texts and the commands. OnAppearing subscribes to domain, user-request and culture
 * events, rebuilds the server and user lists and starts a user fetch, and OnDisappearing removes
 * the same handlers. User-list and refresh-state events feed the enabled and visible flags the
 * view binds to. A version-mismatch error from the user fetch can offer an app update instead of
 * the generic error handling.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using NotNullAttribute = CYLATRO.MobileApp.Shared.Core.Properties.NotNullAttribute;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public partial class LoginViewModel : PageViewModel
    {
        /// <summary>
        /// Maps the domain's selected server back to its wrapper in MobileServers by Equals on the
        /// wrapped server, so the picker still shows the same server after the list is rebuilt.
        /// Returns null if nothing is selected or no wrapper matches. The trailing settings entry
        /// never matches because its MobileServer is null.
        /// </summary>
        private MobileServerViewModel GetSelectedMobileServerViewModel()
        {
            if (_domainModel?.SelectedMobileServer == null) return null;
            return MobileServers?.FirstOrDefault(vm =>
                vm.MobileServer != null && _domainModel.SelectedMobileServer.Equals(vm.MobileServer));
        }

        /// <summary>
        ///  Determines if login button is enabled
        /// </summary>
        /// <remarks>Called by Command from this object</remarks>
        /// <returns>True if login button is enabled</returns>
        public bool IsLoginButtonEnabled()
        {
            // Whitespace-only input counts as empty. All three checks must pass for the login
            // command to run.
            if (string.IsNullOrWhiteSpace(Username)) return false;
            if (string.IsNullOrWhiteSpace(Password)) return false;
            if (SelectedMobileServer == null) return false;
            return true;
        }
        public LoginViewModel(IPageViewModelParams parameters, IStartupDomain domainModel,
            IApplicationInfo applicationInfo, IShareService shareService,
            [NotNull] IInternationalizationService internationalizationService)
        : base(parameters)
        {
            // internationalizationService is checked through CodeGuard and the other three
            // dependencies through throw expressions, so construction fails before any field is
            // used.
            CodeGuard.ArgumentNotNull(internationalizationService, nameof(internationalizationService));

            this._domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            this._applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            this._shareService = shareService ?? throw new ArgumentNullException(nameof(shareService));
            _internationalizationService = internationalizationService;

            FindAllBenutzerServiceRequest = _domainModel.FindAllBenutzerServiceRequest;

            // Languages must exist before InitializeLanguages fills it and picks the initial
            // language.
            Languages = new ObservableRangeCollection<LanguageViewModel>();
            InitializeLanguages();

            // Besides setting the texts, this builds MobileServers for the first time.
            UpdateLocalizedValues();
            DesiredFocusIdentifier = "Password";

            // The login command re-evaluates IsLoginButtonEnabled when the Username, Password or
            // SelectedMobileServer setters call OnCanExecuteChanged.
            LoginCommand = CreateCommand(Login,
                IsLoginButtonEnabled,
                nameof(LoginCommand));

            // Refresh is disabled while the user request is refreshing.
            // UserList_OnIsRefreshingChanged raises its can-execute change.
            RefreshUsersCommand = CreateCommand(() => this._domainModel.GetUsers(),
                IsRefreshUsersButtonEnabled,
                nameof(RefreshUsersCommand));

            SettingsCommand = CreateCommand(() => this._domainModel.SelectSettings(),
                nameof(SettingsCommand));
        }

        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            // Each handler attached here is removed again in OnDisappearing, so a hidden page
            // stops reacting and a reappearing page does not attach handlers twice.
            _internationalizationService.CurrentCultureInfoChanged += InternationalizationServiceOnCurrentCultureInfoChanged;
            _domainModel.PropertyChanged += DomainModel_OnPropertyChanged;
            _domainModel.FindAllBenutzerServiceRequest.ResultList.CollectionChanged += UserList_CollectionChanged;
            _domainModel.FindAllBenutzerServiceRequest.OnThrewException += DomainModel_OnGetUsersThrewException;
            _domainModel.FindAllBenutzerServiceRequest.OnIsRefreshingChanged += UserList_OnIsRefreshingChanged;
            // The server collection is observed only if it exists at this moment; otherwise server
            // changes show up only on the next appearance or culture change.
            if (_domainModel.SettingsData?.MobileServers != null)
            {
                _domainModel.SettingsData.MobileServers.CollectionChanged += DomainModel_SettingsData_MobileServers_CollectionChanged;
            }

            // Rebuilds both lists from the current domain state, because changes made while the
            // page was hidden raised no events here.
            UpdateMobileServers();
            UpdateUsers();

            // Starts a fresh user fetch on every appearance. Results arrive through the ResultList
            // and refresh events subscribed above.
            _domainModel.GetUsers();
        }

        protected override void OnDisappearing(bool isPopped)
        {
            base.OnDisappearing(isPopped);

            _internationalizationService.CurrentCultureInfoChanged -= InternationalizationServiceOnCurrentCultureInfoChanged;
            _domainModel.PropertyChanged -= DomainModel_OnPropertyChanged;
            _domainModel.FindAllBenutzerServiceRequest.ResultList.CollectionChanged -= UserList_CollectionChanged;
            _domainModel.FindAllBenutzerServiceRequest.OnThrewException -= DomainModel_OnGetUsersThrewException;
            _domainModel.FindAllBenutzerServiceRequest.OnIsRefreshingChanged -= UserList_OnIsRefreshingChanged;
            if (_domainModel.SettingsData?.MobileServers != null)
            {
                _domainModel.SettingsData.MobileServers.CollectionChanged -= DomainModel_SettingsData_MobileServers_CollectionChanged;
            }
        }

        /// <summary>
        /// A mismatch that warrants an update shows the update alert instead of the generic
        /// handler. Either way the inputs and the refresh button are re-evaluated, so a retry stays
        /// possible.
        /// </summary>
        private void DomainModel_OnGetUsersThrewException(Exception e)
        {
            if (HandleVersionMismatchException(e) == false)
            {
                ExceptionHandler.HandleException(e);
            }
            UpdateCredentialInput();
            UpdateRefreshUsersButtonVisibility();
        }

        private bool HandleVersionMismatchException(Exception e)
        {
            // Only a DataProviderException carrying this error id is treated specially; any other
            // exception returns false.
            if (e is DataProviderException dpe
                && dpe.ErrorId == "AppAndServerNotCompatible_VersionMismatch")
            {
                var localAppVersionString = _applicationInfo.GetTechnicalVersion();
                var serverVersionString = SettingsData.CurrentMobileServer?.Version;

                // Both strings must parse as Version, which needs at least major.minor. Example:
                // local 1.2.0 and server 1.3.0 give the alert; server 1.1.0 or an unparsable "5"
                // returns false and falls back to the generic handler.
                if (localAppVersionString != null
                    && serverVersionString != null
                    && Version.TryParse(localAppVersionString, out var localAppVersion)
                    && Version.TryParse(serverVersionString, out var serverVersion)
                    && serverVersion > localAppVersion) //Only if serverVersion is higher, the app should be updated
                {
                    // Accepting runs Update; cancelling passes null, so nothing happens.
                    AlertService.DisplayAlert(LocalizationProvider.Localize("Login_AppUpdateAlert_Title"),
                        e.Message,
                        LocalizationProvider.Localize("Login_AppUpdateAlert_Accept"), Update,
                        LocalizationProvider.Localize("Login_AppUpdateAlert_Cancel"), null);
                    return true;
                }
            }

            return false;
        }

        private void Update()
        {
            // Opens a fixed web address through the share service so the user can get the newer
            // app.
            _shareService.OpenUrl("https://www.vendor.example/store/extensions/mobile-app-wms");
        }

        /// <summary>
        /// Notifies the change of properties within _domainModel.
        /// </summary>
        /// 
        /// /// <param name="sender">Unused affected object</param>
        /// <param name="e">Contains the changed property accordingly to PropertyName of type string</param>
        private void DomainModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new current user clears the password, so text typed for one user is never
            // submitted for another. The username and picker bindings are refreshed.
            if (e.PropertyName == nameof(this._domainModel.CurrentUser))
            {
                OnPropertyChanged(nameof(Username));
                OnPropertyChanged(nameof(SelectedUserInPicker));
                this.Password = string.Empty;
            }
            else if (e.PropertyName == nameof(this._domainModel.CurrentUser.LoginName))
            {
                OnPropertyChanged(nameof(Username));
                OnPropertyChanged(nameof(SelectedUserInPicker));
            }
        }

        private void UserList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateUsers();
        }
        private void DomainModel_SettingsData_MobileServers_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateMobileServers();
        }

        private void UpdateMobileServers()
        {
            // With no server collection the picker gets no list at all, not even the settings
            // entry.
            if (this._domainModel?.SettingsData?.MobileServers == null)
            {
                MobileServers = null;
            }
            else
            {
                var list = new ObservableRangeCollection<MobileServerViewModel>();
                // Example: servers named "B" and "A" give the entries A, B, then the settings
                // entry.
                foreach (var mobileServer in _domainModel.SettingsData.MobileServers.OrderBy(x => x.Name))
                {
                    var mobileServerVm = CreateViewModel<MobileServerViewModel>();
                    mobileServerVm.MobileServer = mobileServer;
                    list.Add(mobileServerVm);
                }

                // This entry has no MobileServer; the SelectedMobileServer setter treats choosing
                // it as a request to open settings.
                var settingsVm = CreateViewModel<MobileServerViewModel>();
                settingsVm.Title = LocalizationProvider.Localize("login_MobileServer_Settings_Title");
                list.Add(settingsVm);

                MobileServers = list;
            }
            // Raised in both branches because the selected wrapper is looked up again in the new
            // list.
            OnPropertyChanged(nameof(SelectedMobileServer));
        }

        private void UpdateUsers()
        {
            if (this._domainModel.FindAllBenutzerServiceRequest.ResultList == null)
            {
                Users = null;
            }
            else
            {
                // Users is a copy sorted by LoginName. Later changes to the result list reach the
                // view only when UserList_CollectionChanged calls this again.
                Users = new System.Collections.ObjectModel.ObservableCollection<CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer>(this._domainModel.FindAllBenutzerServiceRequest.ResultList.OrderBy(x => x.LoginName));
            }
            // The picker re-resolves the current user in the new list, and then the language
            // follows that user's stored culture.
            OnPropertyChanged(nameof(SelectedUserInPicker));
            SelectLanguageAccordingToUser();
        }

        private void SelectLanguageAccordingToUser()
        {
            var userKey = this.SelectedUserInPicker?.Key;

            // A missing user or key gives null, and null > 0 is false, so nothing changes. Keys of
            // zero or less are also skipped.
            if (userKey > 0)
            {
                // The name comes from what Login stored for this user on the selected server. A
                // missing or unsupported name yields a null culture and leaves the language
                // unchanged.
                var wmsCultureInfoName = SelectedMobileServer?.MobileServer?.GetCultureInfoNameForUserId(userKey.Value);
                var cultureInfo = _internationalizationService.GetSupportedCultureInfoByName(wmsCultureInfoName);
                if (cultureInfo == null)
                {
                    return;
                }

                var languageViewModel = this.Languages.FirstOrDefault(vm => Equals(vm.CultureInfo, cultureInfo));
                if (languageViewModel == null)
                {
                    return;
                }

                // Going through the setter switches the app culture when it differs from the
                // current one.
                this.SelectedLanguage = languageViewModel;
            }
        }
        private void InitializeLanguages()
        {
            var supportedCultureInfos = _internationalizationService.GetSupportedCultureInfos();
            var result = new System.Collections.Generic.List<LanguageViewModel>();
            foreach (var cultureInfo in supportedCultureInfos)
            {
                result.Add(this.CreateViewModel<LanguageViewModel>(cultureInfo));
            }

            // Languages are shown sorted by their display title.
            result = result.OrderBy(vm => vm.Title).ToList();
            Languages.ReplaceRange(result, true);
            // Assigning the field directly keeps the setter from calling SetCurrentCultureInfo
            // during construction. Falls back to the first language when the current culture is
            // not listed, and stays null if no cultures are supported.
            this._selectedLanguage = result.FirstOrDefault(vm => Equals(vm.CultureInfo, _internationalizationService.CurrentCultureInfo)) ?? result.FirstOrDefault();
        }
        public string MobileServerTitle
        {
            get => _mobileServerTitle;
            set => Set(ref _mobileServerTitle, value);
        }

        public string LanguageTitle
        {
            get => _languageTitle;
            set => Set(ref _languageTitle, value);
        }
        #region Properties
        public MobileServerViewModel SelectedMobileServer
        {
            get => GetSelectedMobileServerViewModel();
            set
            {
                // A null selection is ignored, so the current server stays selected.
                if (value != null)
                {
                    // Picking the settings entry opens settings, then re-raises the property so
                    // the picker snaps back to the domain's actual selection.
                    if (value.MobileServer == null)
                    {
                        SettingsCommand.Execute(null);
                        OnPropertyChanged(nameof(SelectedMobileServer));
                        return;
                    }
                    this._domainModel.SelectedMobileServer = value.MobileServer;
                    LoginCommand.OnCanExecuteChanged();
                }
            }
        }

        public ObservableRangeCollection<MobileServerViewModel> MobileServers
        {
            get => _mobileServers;
            set => Set(ref _mobileServers, value);
        }

        [CanBeNull]
        public LanguageViewModel SelectedLanguage
        {
            get => this._selectedLanguage;
            set
            {
                var oldCultureInfo = this._selectedLanguage?.CultureInfo;
                var newCultureInfo = value?.CultureInfo;
                // The culture is switched only when Set reports a change and both old and new
                // cultures are known and differ. Clearing the selection, or a first assignment
                // from null, leaves the app culture alone.
                if (Set(ref this._selectedLanguage, value) &&
                    oldCultureInfo != null && newCultureInfo != null &&
                    !Equals(oldCultureInfo, newCultureInfo))
                {
                    _internationalizationService.SetCurrentCultureInfo(newCultureInfo);
                }
            }
        }
        /// <summary>
        /// The user picker item in the Login view of MainView
        /// </summary>
        public CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer SelectedUserInPicker
        {
            // Resolves the domain's current user inside Users by Equals. Null when Users is null
            // or the user is not in the list.
            get => this.Users?.FirstOrDefault(u => u.Equals(this._domainModel.CurrentUser));
            set
            {
                // A null pick is ignored; a real pick becomes the domain's current user, which
                // clears the password through DomainModel_OnPropertyChanged.
                if (value != null)
                {
                    this._domainModel.CurrentUser = value;
                    SelectLanguageAccordingToUser();
                }
            }
        }
        /// <summary>
        /// The item source of users for UsernamePicker
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer> Users
        {
            get => this._users;
            set
            {
                // Only an actual change of the collection re-evaluates the input and
                // refresh-button state.
                if (Set(ref this._users, value))
                {
                    UpdateCredentialInput();
                    UpdateRefreshUsersButtonVisibility();
                }
            }
        }

        /// <summary>
        /// The entered username
        /// -> accesses the Domains CurrentUser.LoginName
        /// Buttons are enabled or disabled if username is empty or not
        /// </summary>
        public string Username
        {
            get => this._domainModel?.CurrentUser?.LoginName ?? string.Empty;
            set
            {
                // Without a current user the typed name is dropped and the getter keeps returning
                // an empty string, but the command state is still refreshed.
                if (this._domainModel.CurrentUser != null)
                    this._domainModel.CurrentUser.LoginName = value;
                LoginCommand.OnCanExecuteChanged();
            }
        }
        /// <summary>
        /// The entered password
        /// Buttons are enabled or disabled if password is empty or not
        /// </summary>
        public string Password
        {
            get => this._password;
            set
            {
                // The command state is refreshed even when the value is unchanged.
                Set(ref this._password, value);
                LoginCommand.OnCanExecuteChanged();
            }
        }
        public string UsernamePlaceholder
        {
            get => _usernamePlaceholder;
            set => Set(ref this._usernamePlaceholder, value);
        }

        public string PasswordPlaceholder
        {
            get => _passwordPlaceholder;
            set => Set(ref this._passwordPlaceholder, value);
        }

        public string LoginButtonText
        {
            get => _loginButtonText;
            set => Set(ref this._loginButtonText, value);
        }

        public bool IsRefreshUsersButtonVisible
        {
            get => _isRefreshUsersButtonVisible;
            set => Set(ref this._isRefreshUsersButtonVisible, value);
        }

        public string SettingsButtonText
        {
            get => _settingsButtonText;
            set => Set(ref this._settingsButtonText, value);
        }

        public bool IsUserChoiceEnabled
        {
            get => _isUserChoiceEnabled;

            set => Set(ref this._isUserChoiceEnabled, value);
        }

        public bool IsPasswordInputEnabled
        {
            get => _isPasswordInputEnabled;

            set => Set(ref this._isPasswordInputEnabled, value);
        }

        #endregion
        private bool IsRefreshUsersButtonEnabled()
        {
            // Blocks a second refresh while one is running.
            if (_domainModel.FindAllBenutzerServiceRequest.IsRefreshing)
                return false;

            return true;
        }

        private void UserList_OnIsRefreshingChanged(bool isRefreshing)
        {
            // Refresh state changes affect the refresh command, input locking and button
            // visibility together.
            this.RefreshUsersCommand.OnCanExecuteChanged();
            UpdateCredentialInput();
            UpdateRefreshUsersButtonVisibility();
        }

        private void UpdateCredentialInput()
        {
            // Both inputs are locked or unlocked together from one evaluation.
            bool isCredentialInputEnabled = IsCredentialInputEnabled();

            IsUserChoiceEnabled = isCredentialInputEnabled;
            IsPasswordInputEnabled = isCredentialInputEnabled;
        }

        private bool IsCredentialInputEnabled()
        {
            // Inputs stay locked while users are being fetched and whenever no users are loaded.
            if (_domainModel.FindAllBenutzerServiceRequest.IsRefreshing)
                return false;

            if (this.Users.Count == 0)
                return false;

            return true;
        }

        private void UpdateRefreshUsersButtonVisibility()
        {
            // Cases: refreshing gives hidden; idle with users gives hidden; idle with an empty
            // list gives shown, the one case where a manual retry is needed.
            if (_domainModel.FindAllBenutzerServiceRequest.IsRefreshing == false &&
                this.Users.Count == 0)
            {
                IsRefreshUsersButtonVisible = true;
            }
            else
            {
                IsRefreshUsersButtonVisible = false;
            }
        }

        private void InternationalizationServiceOnCurrentCultureInfoChanged()
        {
            UpdateLocalizedValues();
        }

        /// <summary>
        /// Called in constructor
        /// </summary>
        private void UpdateLocalizedValues()
        {
            // Every visible text is re-read here, so a culture change updates all of them.
            Title = LocalizationProvider.Localize("Menu_login");
            UsernamePlaceholder = LocalizationProvider.Localize("login_username");
            PasswordPlaceholder = LocalizationProvider.Localize("login_password");
            LoginButtonText = LocalizationProvider.Localize("login");
            SettingsButtonText = LocalizationProvider.Localize("login_Settings_Button_Title");
            MobileServerTitle = LocalizationProvider.Localize("login_MobileServer_Title");
            LanguageTitle = LocalizationProvider.Localize("login_Locale_Title");
            // The server list is rebuilt because its settings entry carries a localized title.
            UpdateMobileServers();
        }

        /// <summary>
        /// Calls the _domainModel's Login instance
        /// </summary>
        ///
        /// <remarks>Called by Command from this object</remarks>
        private void Login()
        {
            // Remembers the chosen culture per user on the current server before logging in.
            // Example: user key 7 with culture "de-DE" is stored, and selecting that user later
            // restores the language through SelectLanguageAccordingToUser.
            var userKey = this._domainModel.CurrentUser?.Key;
            var wmsCultureInfoName = this._internationalizationService.CurrentCultureInfo?.Name;
            if (userKey > 0 &&
                !string.IsNullOrEmpty(wmsCultureInfoName))
            {
                SettingsData.SetCurrentMobileServerCultureInfoNameForUserId(wmsCultureInfoName, userKey.Value);
            }

            // Only the password is passed; the current user and the selected server are already
            // held by the domain.
            this._domainModel.Login(Password);
        }



        #region Fields

        /// <summary>
        /// Holds the current user, the selected server, the settings and the user request; the view
        /// model keeps only wrappers and copies of them.
        /// </summary>
        private readonly IStartupDomain _domainModel;
        private readonly IApplicationInfo _applicationInfo;
        private readonly IShareService _shareService;
        private string _mobileServerTitle;
        private string _languageTitle;
        private ObservableRangeCollection<MobileServerViewModel> _mobileServers;
        private string _usernamePlaceholder;
        private string _passwordPlaceholder;
        private string _loginButtonText;
        private bool _isRefreshUsersButtonVisible;
        private string _settingsButtonText;
        private bool _isUserChoiceEnabled;
        private bool _isPasswordInputEnabled;
        private System.Collections.ObjectModel.ObservableCollection<CYLATRO.WMS.MobileApp.Model.Benutzer.Benutzer> _users;
        /// <summary>
        /// Held only here and handed to the domain on login; cleared whenever the current user
        /// changes.
        /// </summary>
        private string _password;
        private IInternationalizationService _internationalizationService;
        /// <summary>
        /// Set directly by InitializeLanguages and otherwise only through the SelectedLanguage
        /// setter.
        /// </summary>
        private LanguageViewModel _selectedLanguage;

        #endregion
    }
}
