/*
 * Hosts the Xamarin.Forms application and hands its lifecycle and setup to a shared MobileClient,
 * which the constructor creates with this App as its consumer. The constructor sets an Android
 * keyboard option, loads the XAML part, installs a placeholder MainPage and creates the client
 * last. OnStart, OnSleep and OnResume forward to the client; OnStart also records version history
 * and starts App Center crash reporting, which turns saved crash reports into CrashInformation for
 * the client. GetServiceProvider must run before RegisterServices, because only GetServiceProvider
 * assigns the provider that RegisterServices uses. RegisterPages maps string keys to page types on
 * the IPageMapper it is given.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.MobileApp.Shared.Xamarin;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Xamarin.Pages;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.AutoStore;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Artikelzustand;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Dashboard;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Einlagerung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Info;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Inventur;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Kommissionierung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Minusbuchung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Nachschub;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Plusbuchung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Retoure;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Startup;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Umlagerung;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang;
using CYLATRO.WMS.MobileApp.Xamarin.Pages.Workflows;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat;
using Application = Xamarin.Forms.Application;
using MobileClient = CYLATRO.WMS.MobileApp.Core.MobileClient;
using NavigationPage = Xamarin.Forms.NavigationPage;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
    public partial class App : Application, IMobileClientConsumer, IFormsApplication
    {
        /// <summary>
        /// Created at the end of the constructor, after MainPage is set, so anything the client
        /// reaches through this already finds a page; every lifecycle override and the crash
        /// handler go through it.
        /// </summary>
        private readonly MobileClient _mobileClient;
        /// <summary>
        /// Stays null until GetServiceProvider caches ServiceProvider.Instance here;
        /// ApplicationInfo guards against null with ?. but RegisterServices does not.
        /// </summary>
        private ServiceProvider _serviceProvider;

        public App()
        {
            // With false, the Android AppCompat platform does not bring the soft keyboard back on
            // resume, even if it was open when the app was paused.
            On<Android>().ShouldPreserveKeyboardOnResume(false);
            // Loads the XAML part of this partial class; it runs before the main page is set, so
            // the page setup can use the resources it declares.
            InitializeComponent();

            // Xamarin.Forms needs a MainPage before startup ends, so one is installed before the
            // client exists.
            InitializeMainPage();

            _mobileClient = new MobileClient(this);
        }

        /// <summary>
        /// Public settable hosts for navigation; nothing in this class assigns them, and
        /// InitializeMainPage reads NavigationPage to decide whether a placeholder is needed.
        /// </summary>
        public NavigationPage NavigationPage { get; set; }
        public FlyoutPage FlyoutPage { get; set; }

        protected override void OnStart()
        {
            // Records the current version and build in Xamarin.Essentials storage so later
            // first-launch and version-history queries have data.
            VersionTracking.Track();
            // Installs the crash callback and starts App Center before the client's OnStart.
            StartAppCenter();
            _mobileClient.OnStart();
        }

        protected override void OnSleep()
        {
            // Sleep and resume only forward to the client; App adds no state of its own here.
            _mobileClient.OnSleep();
        }

        protected override void OnResume()
        {
            _mobileClient.OnResume();
        }

        private void InitializeMainPage()
        {
            // Called from the constructor, where NavigationPage is still null, so an empty
            // ContentPage always becomes the first MainPage until a real page replaces it.
            if (NavigationPage == null) MainPage = new ContentPage();
        }

        public IServiceProvider GetServiceProvider()
        {
            // The first call stores ServiceProvider.Instance in the field and later calls return
            // the stored value, so RegisterServices and ApplicationInfo work on the same instance.
            return _serviceProvider ?? (_serviceProvider = ServiceProvider.Instance);
        }

        /// <summary>
        /// Uses _serviceProvider directly and throws NullReferenceException if GetServiceProvider
        /// has not run first.
        /// </summary>
        public void RegisterServices()
        {
            // Register all MobileApp.Shared.Xamarin.Forms related services
            _serviceProvider.Register(() => this);
            // Both registrations return this same App instance, so resolving either the concrete
            // type or IFormsApplication yields the running application.
            _serviceProvider.Register<IFormsApplication>(() => this);
            // The presenters are registered as interface-to-implementation pairs; how long each
            // instance lives depends on ServiceProvider.
            _serviceProvider.Register<IAlertPresenter, AlertPresenter>();
            _serviceProvider.Register<IPopupPresenter, PopupPresenter>();
            _serviceProvider.Register<IActionSheetPresenter, ActionSheetPresenter>();
            _serviceProvider.Register<IViewModelContainerPresenter, ViewModelContainerPresenter>();
            _serviceProvider.Register<ISharePresenter, SharePresenter>();
            _serviceProvider.Register<ICameraPresenter, CameraPresenter>();

            // Keeps any IPermissionPresenter registered before this call instead of replacing it
            // with the shared PermissionPresenter, unlike the presenters above, which are
            // registered without a check.
            if (!_serviceProvider.IsRegistered<IPermissionPresenter>())
                _serviceProvider.Register<IPermissionPresenter, PermissionPresenter>();
        }

        public void RegisterPages(IPageMapper pageMapper)
        {
            // A null mapper is ignored without error, so no page keys become available.
            if (pageMapper == null) return;

            // Register all pages here
            pageMapper.RegisterPage("Startup.EnterMobileServer", typeof(EnterMobileServerPage));
            // Keys are matched exactly as written here, so renaming a key breaks navigation from
            // callers that still use the old string.
            pageMapper.RegisterPage("Startup.Login", typeof(LoginPage));
            // Qualified with its namespace because Pages.Settings also has a DashboardPage,
            // registered under Settings.Dashboard below.
            pageMapper.RegisterPage("Dashboard", typeof(Pages.Dashboard.DashboardPage));
            pageMapper.RegisterPage("SelectDashboardWidgetPosition", typeof(SelectDashboardWidgetPosition));
            pageMapper.RegisterPage("DisplayDruckVorlagenPage", typeof(ExecuteSelectedViewModelPage));
            // Two keys may share one page type; DisplayDruckVorlagenPage and DisplayWorkflowsPage
            // both open ExecuteSelectedViewModelPage, and what it shows must come from the
            // navigation context.
            pageMapper.RegisterPage("DisplayWorkflowsPage", typeof(ExecuteSelectedViewModelPage));
            pageMapper.RegisterPage("ScanPage", typeof(ScanPage));
            pageMapper.RegisterPage("TeilmengenEingabe", typeof(TeilmengenEingabePage));
            pageMapper.RegisterPage("EnterSeriennummern", typeof(EnterSeriennummernPage));
            pageMapper.RegisterPage("CountDownMessage", typeof(CountDownMessagePopupPage));
            pageMapper.RegisterPage("CheckLagerPlatz", typeof(CheckLagerPlatzPopupPage));
            pageMapper.RegisterPage("SelectLagerPlatzSameMhdCharge", typeof(SelectLagerPlatzSameMhdChargePopupPage));

            //Settings
            pageMapper.RegisterPage("Settings.Overview", typeof(SettingsPage));
            pageMapper.RegisterPage("Settings.Sounds", typeof(SoundsPage));
            pageMapper.RegisterPage("Settings.Input", typeof(InputSettingsPage));
            pageMapper.RegisterPage("Settings.View", typeof(ViewSettingsPage));
            pageMapper.RegisterPage("Settings.MengenEingabeLayout", typeof(MengenEingabeLayoutSettingsPage));
            pageMapper.RegisterPage("Settings.MobileServerList", typeof(MobileServerListPage));
            // Same page type as Startup.EnterMobileServer, reached from the settings area under
            // its own key.
            pageMapper.RegisterPage("Settings.EnterMobileServer", typeof(EnterMobileServerPage));
            pageMapper.RegisterPage("Settings.BluetoothScanner", typeof(BluetoothScannerPage));
            pageMapper.RegisterPage("Settings.Log", typeof(LogPage));
            pageMapper.RegisterPage("Settings.Licenses", typeof(LicensesPage));
            pageMapper.RegisterPage("Settings.License", typeof(LicensePage));
            pageMapper.RegisterPage("Settings.Dashboard", typeof(Pages.Settings.DashboardPage));
            pageMapper.RegisterPage("Settings.Transfer", typeof(TransferSettingsPage));
            pageMapper.RegisterPage("Settings.Barcode", typeof(BarcodeView));
            pageMapper.RegisterPage("Settings.EnterFeedbackPage", typeof(EnterFeedbackPage));
            pageMapper.RegisterPage("Settings.SendBugReport", typeof(SendBugReportPage));
            pageMapper.RegisterPage("Settings.CreateOrUpdateQuickButtton", typeof(CreateOrUpdateQuickButttonPage));

            //Wareneingang
            pageMapper.RegisterPage("Wareneingang.SelectBestellungOrLieferant", typeof(SelectBestellungOrLieferantPage));
            // Many workflows define pages with the same class name, such as SelectArtikelPage or
            // SelectLagerPlatzPage, so those are written with their namespace to pick the
            // workflow's own type.
            pageMapper.RegisterPage("Wareneingang.SelectArtikel", typeof(Pages.Wareneingang.SelectArtikelPage));
            pageMapper.RegisterPage("Wareneingang.SelectLagerPlatz", typeof(Pages.Wareneingang.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Wareneingang.Einkaufspreis", typeof(Einkaufspreis));

            //Freier Wareneingang
            pageMapper.RegisterPage("FreierWareneingang.SelectLieferant", typeof(SelectLieferantPage));
            pageMapper.RegisterPage("FreierWareneingang.SelectArtikel", typeof(Pages.FreierWareneingang.SelectArtikelPage));
            pageMapper.RegisterPage("FreierWareneingang.SelectLagerPlatz", typeof(Pages.FreierWareneingang.SelectLagerPlatzPage));

            //Plusbuchung
            pageMapper.RegisterPage("Plusbuchung.SelectArtikel", typeof(Pages.Plusbuchung.SelectArtikelPage));
            pageMapper.RegisterPage("Plusbuchung.SelectArtikelPacktisch", typeof(Pages.Plusbuchung.SelectArtikelPacktischPage));
            pageMapper.RegisterPage("Plusbuchung.SelectLagerPlatz", typeof(Pages.Plusbuchung.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Plusbuchung.SelectLagerPlatzForArtikel", typeof(Pages.Plusbuchung.SelectLagerPlatzForArtikelPage));

            //Minusbuchung
            pageMapper.RegisterPage("Minusbuchung.SelectLagerPlatz", typeof(Pages.Minusbuchung.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Minusbuchung.SelectLagerPlatzForArtikel", typeof(Pages.Minusbuchung.SelectLagerPlatzForArtikelPage));
            pageMapper.RegisterPage("Minusbuchung.SelectArtikel", typeof(Pages.Minusbuchung.SelectArtikelPage));
            pageMapper.RegisterPage("Minusbuchung.SelectArtikelPacktisch", typeof(Pages.Minusbuchung.SelectArtikelPacktischPage));

            //Umlagerung
            pageMapper.RegisterPage("Umlagerung.SelectQuellLagerPlatz", typeof(Pages.Umlagerung.SelectQuellLagerPlatzPage));
            pageMapper.RegisterPage("Umlagerung.SelectQuellLagerPlatzForArtikel", typeof(SelectQuellLagerForArtikelPage));
            pageMapper.RegisterPage("Umlagerung.SelectArtikel", typeof(Pages.Umlagerung.SelectArtikelPage));
            pageMapper.RegisterPage("Umlagerung.SelectZielLagerPlatzForArtikelList", typeof(Pages.Umlagerung.SelectZielLagerPlatzForArtikelListPage));

            //Einlagerung
            pageMapper.RegisterPage("Einlagerung.SelectWarenEingangsPlatz", typeof(SelectWarenEingangsPlatzPage));
            pageMapper.RegisterPage("Einlagerung.SelectArtikel", typeof(Pages.Einlagerung.SelectArtikelPage));
            pageMapper.RegisterPage("Einlagerung.SelectZielLagerPlatzForArtikelList", typeof(Pages.Einlagerung.SelectZielLagerPlatzForArtikelListPage));
            pageMapper.RegisterPage("Einlagerung.SelectZielLagerPlatzForKomplettenPlatz", typeof(Pages.Einlagerung.SelectZielLagerPlatzForKomplettenPlatzPage));

            //Sammelumlagerung
            pageMapper.RegisterPage("SammelUmlagerung.SelectUmlagerungsPlatz", typeof(SelectUmlagerungsPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectQuellLagerPlatz", typeof(Pages.SammelUmlagerung.SelectQuellLagerPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectArtikelForUmlagerungsPlatz", typeof(SelectArtikelForUmlagerungsPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectArtikelForZielPlatz", typeof(SelectArtikelForZielPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectZielLagerPlatzForArtikelList", typeof(Pages.SammelUmlagerung.SelectZielLagerPlatzForArtikelListPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatz", typeof(Pages.SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatzPage));
            pageMapper.RegisterPage("SammelUmlagerung.SelectLager", typeof(SelectLagerPage));

            //Kommissionierung
            pageMapper.RegisterPage("Kommissionierung.MengenBestaetigung", typeof(MengenBestaetigungPage));
            pageMapper.RegisterPage("Kommissionierung.LagerPlatzBestaetigung", typeof(LagerPlatzBestaetigungPage));
            pageMapper.RegisterPage("Kommissionierung.CreateSubstes", typeof(CreateSubstesPage));
            // This key resolves to the Kommissionierung TeilmengenZuschnittPage;
            // Info.TeilmengenZuschnitt below resolves to the Info one.
            pageMapper.RegisterPage("Kommissionierung.TeilmengenAuftragZuschnitt", typeof(Pages.Kommissionierung.TeilmengenZuschnittPage));
            pageMapper.RegisterPage("Kommissionierung.ParallelPick", typeof(ParallelPickPopupPage));
            pageMapper.RegisterPage("Kommissionierung.AndererLagerplatz", typeof(AndererLagerplatzPopupPage));

            //Sammelkommissionierung
            pageMapper.RegisterPage("Sammelkommissionierung.SelectPickliste", typeof(Pages.Sammelkommissionierung.SelectPicklistePage));
            pageMapper.RegisterPage("Sammelkommissionierung.CreatePickliste", typeof(Pages.Sammelkommissionierung.CreatePicklistePage));
            pageMapper.RegisterPage("Sammelkommissionierung.PickArtikel", typeof(PickArtikelPage));

            //BoxenFuellen
            pageMapper.RegisterPage("BoxenFuellen.SelectPickliste", typeof(Pages.BoxenFuellen.SelectPicklistePage));
            pageMapper.RegisterPage("BoxenFuellen.FillBoxes", typeof(FillBoxesPage));
            pageMapper.RegisterPage("BoxenFuellen.BoxenBestaetigung", typeof(BoxBestaetigungPage));

            //RollendeKommissionierung
            pageMapper.RegisterPage("RollendeKommissionierung.SelectPickwagen", typeof(SelectPickwagenPage));
            pageMapper.RegisterPage("RollendeKommissionierung.CreatePickliste", typeof(Pages.RollendeKommissionierung.CreatePicklistePage));
            // Same PickArtikelPage type as Sammelkommissionierung.PickArtikel, shared by both
            // picking workflows.
            pageMapper.RegisterPage("RollendeKommissionierung.PickArtikel", typeof(PickArtikelPage));
            pageMapper.RegisterPage("RollendeKommissionierung.SelectBox", typeof(Pages.RollendeKommissionierung.SelectBoxPage));
            pageMapper.RegisterPage("RollendeKommissionierung.Boxen", typeof(BoxenPage));
            pageMapper.RegisterPage("RollendeKommissionierung.SelectedBoxen", typeof(BoxenSelectedPage));
            pageMapper.RegisterPage("RollendeKommissionierung.ArtikelInBox", typeof(ArtikelInBox));
            pageMapper.RegisterPage("RollendeKommissionierung.BoxenUmpacken", typeof(BoxenUmpackenPage));

            //Info
            pageMapper.RegisterPage("Info.Search", typeof(SearchPage));
            pageMapper.RegisterPage("Info.Artikel", typeof(ArtikelPage));
            pageMapper.RegisterPage("Info.LagerPlatz", typeof(LagerPlatzPage));
            pageMapper.RegisterPage("Info.BoxPlatz", typeof(BoxPlatzPage));
            pageMapper.RegisterPage("Info.ChangeImage", typeof(ChangeImagePage));
            pageMapper.RegisterPage("Info.Image", typeof(ImagePage));
            pageMapper.RegisterPage("Info.ArtikelImage", typeof(ArtikelImagePage));
            pageMapper.RegisterPage("Info.ChangeArtikelDetail", typeof(ChangeArtikelDetail));
            pageMapper.RegisterPage("Info.SelectSwapedBox", typeof(SelectSwapedBox));
            pageMapper.RegisterPage("Info.SwapedBoxSelected", typeof(SwapBoxSelectedPage));
            pageMapper.RegisterPage("Info.TeilmengenZuschnitt", typeof(Pages.Info.TeilmengenZuschnittPage));

            //Inventur
            pageMapper.RegisterPage("Inventur.SelectInventur", typeof(SelectInventurPage));
            pageMapper.RegisterPage("Inventur.SelectLagerPlatz", typeof(Pages.Inventur.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Inventur.CountArtikel", typeof(CountArtikelPage));
            pageMapper.RegisterPage("Inventur.SelectAnzahlPlatz", typeof(SelectAnzahlPlatzPage));
            pageMapper.RegisterPage("Inventur.InventurBuchen", typeof(InventurBuchenPage));
            pageMapper.RegisterPage("Inventur.ArtikelBuchen", typeof(ArtikelBuchenPage));

            //Artikelzustand
            pageMapper.RegisterPage("Artikelzustand.SelectLagerPlatz", typeof(Pages.Artikelzustand.SelectLagerPlatzPage));
            pageMapper.RegisterPage("Artikelzustand.SelectArtikel", typeof(Pages.Artikelzustand.SelectArtikelPage));
            pageMapper.RegisterPage("Artikelzustand.SelectZustand", typeof(Pages.Artikelzustand.SelectZustandPage));

            //Nachschub
            pageMapper.RegisterPage("Nachschub.SelectNachschubtype", typeof(SelectNachschubTypePage));
            pageMapper.RegisterPage("Nachschub.SelectArtikel", typeof(SelectNachschubModePage));

            //Retoure
            pageMapper.RegisterPage("Retoure.SelectAuftrag", typeof(SelectAuftragPage));
            pageMapper.RegisterPage("Retoure.SelectArtikel", typeof(Pages.Retoure.SelectArtikelPage));
            pageMapper.RegisterPage("Retoure.SelectReturnReason", typeof(SelectReturnReasonPage));
            pageMapper.RegisterPage("Retoure.SelectZustand", typeof(Pages.Retoure.SelectZustandPage));
            pageMapper.RegisterPage("Retoure.SelectLagerPlatz", typeof(Pages.Retoure.SelectLagerPlatzPage));

            //AutoStore
            pageMapper.RegisterPage("AutoStore.State", typeof(AutoStoreStatePage));
            pageMapper.RegisterPage("AutoStore.ContentCapacityChoice", typeof(ContentCapacityChoicePage));

            //Nachschub Produktion
            pageMapper.RegisterPage("NachschubProduktion.SelectPickliste", typeof(Pages.NachschubProduktion.SelectPicklistePage));
            pageMapper.RegisterPage("NachschubProduktion.SelectBereich", typeof(SelectBereichPage));
            pageMapper.RegisterPage("NachschubProduktion.SelectBox", typeof(Pages.NachschubProduktion.SelectBoxPage));
            pageMapper.RegisterPage("NachschubProduktion.DistributeArtikel", typeof(DistributeArtikelPage));
            pageMapper.RegisterPage("NachschubProduktion.LagerplatzBestaetigung", typeof(LagerplatzBestaetigungPage));
        }

        /// <summary>
        /// Returns null while _serviceProvider is still unset; otherwise it returns whatever
        /// GetInstanceOrNull gives for IApplicationInfo.
        /// </summary>
        public IApplicationInfo ApplicationInfo => _serviceProvider?.GetInstanceOrNull<IApplicationInfo>();

        private void StartAppCenter()
        {
            // Must be assigned before AppCenter.Start so it also covers crash reports saved from
            // the previous session; returning false tells App Center not to send the report, so
            // crashes only reach the client through HandleErrorReport.
            Crashes.ShouldProcessErrorReport = report =>
            {
                HandleErrorReport(report);
                return false;
            };

            // https://docs.microsoft.com/de-de/appcenter/sdk/crashes/xamarin
            AppCenter.Start("ios=00000000-0000-0000-0000-000000000000;" + "android=00000000-0000-0000-0000-000000000000;" + "uwp=00000000-0000-0000-0000-000000000000", typeof(Crashes));
        }

        private void HandleErrorReport(ErrorReport errorReport)
        {
            // A report without a stack trace is dropped here and the client is not told about it.
            var stackTrace = errorReport.StackTrace;

            if (stackTrace is null)
                return;

            // Platform details go into a flat string map; every key below is distinct, so Add
            // cannot throw on a duplicate key, though values may be null.
            var additionalInformation = new Dictionary<string, string>();

            // Only the detail block that is present is copied; a report carrying only Android
            // details yields just ThreadName.
            if (!(errorReport.AndroidDetails is null))
                additionalInformation.Add("ThreadName", errorReport.AndroidDetails.ThreadName);

            if (!(errorReport.iOSDetails is null))
            {
                // AppProcessIdentifier is turned into text because the map holds only strings.
                additionalInformation.Add("AppProcessIdentifier", errorReport.iOSDetails.AppProcessIdentifier.ToString());
                additionalInformation.Add("ExceptionName", errorReport.iOSDetails.ExceptionName);
                additionalInformation.Add("ExceptionReason", errorReport.iOSDetails.ExceptionReason);
                additionalInformation.Add("ReporterKey", errorReport.iOSDetails.ReporterKey);
                additionalInformation.Add("Signal", errorReport.iOSDetails.Signal);
            }

            // The stack trace and the collected platform details are packed together into a single
            // CrashInformation.
            var crashInformation = new CrashInformation {StackTrace = stackTrace, AdditionalInformation = additionalInformation};

            // Hands the crash to the client as one from the last run, matching App Center's
            // handling of crashes saved from an earlier session.
            _mobileClient.HandleCrashOnLastRun(crashInformation);
        }
    }
}
