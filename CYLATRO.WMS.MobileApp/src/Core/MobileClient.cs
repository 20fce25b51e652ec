/*
 * Sets up the WMS mobile client on top of the shared MobileClient base. RegisterServices fills the
 * inherited ServiceProvider with the app's controllers, domain classes, server request objects,
 * formatters and helper services. OnCurrentMobileServerChanged then binds every Data.Services
 * interface either to the Local demo providers or to the Server providers, depending on the Url of
 * the selected mobile server. OnStart resolves the AutoStore controller once the base has started,
 * and Dispose releases that same controller before the base cleans up. The class holds no fields
 * of its own, so all state shared between these hooks lives in the container.
 */
using System.Reflection;
using CYLATRO.MobileApp.Shared.Core.Diagnostics;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Logging;
using CYLATRO.WMS.MobileApp.Controller;
using CYLATRO.WMS.MobileApp.Diagnostics;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.WMS.MobileApp.Domain.Artikelzustand;
using CYLATRO.WMS.MobileApp.Domain.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Domain.Einlagerung;
using CYLATRO.WMS.MobileApp.Domain.FreierWareneingang;
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Domain.Inventur;
using CYLATRO.WMS.MobileApp.Domain.Minusbuchung;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Domain.NachschubProduktion;
using CYLATRO.WMS.MobileApp.Domain.Plusbuchung;
using CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung;
using CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Domain.Umlagerung;
using CYLATRO.WMS.MobileApp.Domain.Retoure;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Logging;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using Einlagerung = CYLATRO.WMS.MobileApp.Domain.Einlagerung.Einlagerung;
using IBugReportHandler = CYLATRO.WMS.MobileApp.Diagnostics.IBugReportHandler;
using TracingContextProvider = CYLATRO.WMS.MobileApp.Logging.TracingContextProvider;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Subclass of the shared client that only overrides lifecycle hooks. Everything it configures
    /// is stored in the inherited ServiceProvider, so the bindings made in RegisterServices are the
    /// ones OnStart, Dispose and the server-change hook later read or replace.
    /// </summary>
    public class MobileClient : CYLATRO.MobileApp.Shared.Core.MobileClient
    {
        /// <summary>
        /// Hands the consumer straight to the shared base and registers nothing itself; every
        /// binding comes from the overrides below.
        /// </summary>
        public MobileClient(CYLATRO.MobileApp.Shared.Core.IMobileClientConsumer consumer) : base(consumer)
        {
        }

        /// <summary>
        /// Start-up hook: the shared start logic runs first, and then one app-specific service is
        /// created ahead of time.
        /// </summary>
        public override void OnStart()
        {
            // Called first so the shared start-up work is complete before any app-specific object
            // is resolved from the container.
            base.OnStart();

            // The returned instance is thrown away on purpose. The call only makes
            // IAutoStoreController resolve at start-up instead of on first use by a page. It is
            // bound with RegisterSingleton in RegisterServices, and Dispose looks up the same
            // service to release it, so the binding and both hooks must stay in step.
            ServiceProvider.GetInstance<IAutoStoreController>();
        }

        /// <summary>
        /// Dispose-pattern override: managed cleanup happens only when disposing is true, and the
        /// base class always gets its turn afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // On the finalizer path (disposing false) no other managed object is touched, so only
            // the base cleanup below runs.
            if (disposing)
            {
                // GetInstanceOrNull together with the null-conditional call turns this into a
                // no-op when the lookup yields null. Disposing a client whose controller cannot be
                // resolved therefore does not throw here.
                ServiceProvider.GetInstanceOrNull<IAutoStoreController>()?.Dispose();
            }

            // Base cleanup comes last, after the AutoStore controller has been looked up and
            // disposed through ServiceProvider.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers every binding the app needs except the Data.Services interfaces, which depend
        /// on the chosen server and are bound in OnCurrentMobileServerChanged. Three forms are
        /// used: Register, RegisterSingleton, and a factory lambda. The lambda form appears where
        /// one interface has to be answered by resolving another, or where an object built here has
        /// to be handed out.
        /// </summary>
        protected override void RegisterServices()
        {
            // Must stay first. The localization setup near the end of this method resolves
            // ICultureInfoWrapper immediately, and this override never registers that interface,
            // so the binding has to come from the base registrations.
            base.RegisterServices();

            // The WMS REST client is named through the relative MobileApp.Data path, which
            // resolves inside the app's own CYLATRO.WMS.MobileApp namespace rather than the shared
            // library.
            ServiceProvider.RegisterSingleton<MobileApp.Data.Providers.Server.IHttpRestClient, MobileApp.Data.Providers.Server.HttpRestClient>();

            //Factories
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.IHttpClientHandlerFactory, CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.HttpClientHandlerFactory>();
            // Shared exception handler for HTTP calls, registered next to the handler factory
            // above. The matching IHttpClientFactory is registered further down among the
            // controllers, so the three HTTP pieces are spread across two blocks.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.IHttpClientExceptionHandler, CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.HttpClientExceptionHandler>();

            //ViewModels
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Components.UserStateViewModel>();
            // User state and AutoStore state are bound with RegisterSingleton under their
            // interfaces, like UserStateViewModel just above. View models and controllers resolve
            // them through IUserState and IAutoStoreState.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Model.Benutzer.IUserState, CYLATRO.WMS.MobileApp.Model.Benutzer.UserState>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Model.AutoStore.IAutoStoreState, CYLATRO.WMS.MobileApp.Model.AutoStore.AutoStoreState>();
            // MenuViewModel is the one view model here bound with plain Register. It has no
            // interface, so consumers resolve the concrete class.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.ViewModel.MenuViewModel>();

            //Controllers
            ServiceProvider.RegisterSingleton<IApplicationController, ApplicationController>();
            // The shared-library IApplicationController gets no ApplicationController of its own.
            // Its factory resolves the app-level IApplicationController, so the shared library and
            // this app both reach whatever that single registration returns. The lambda runs at
            // resolve time, not now, so it does not depend on the order of these two lines.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.IApplicationController>(() => ServiceProvider.GetInstance<IApplicationController>());
            // AuthorizationController is bound directly under the shared interface. Unlike the
            // application controller, there is no app-specific interface layered on top of it.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.IAuthorizationController, AuthorizationController>();
            // Completes the HTTP set begun with the handler factory and exception handler in the
            // factories block, even though it sits among the controllers.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.IHttpClientFactory, CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers.HttpClientFactory>();
            // Process controllers are bound by concrete type with Register, so callers ask for the
            // class itself. These first three live directly in CYLATRO.WMS.MobileApp.Domain, which
            // no using imports, so they are written with their full names.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.StartupController>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.DashboardController>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.SettingsController>();
            // The unqualified controllers in this run are found through the Domain.* using
            // directives at the top of the file. A new process controller in a namespace that is
            // not imported needs either a using or its full name.
            ServiceProvider.Register<WareneingangController>();
            ServiceProvider.Register<FreierWareneingangController>();
            // This PlusbuchungController is the one reached through the usings. Another class with
            // the same name in Domain.Plusbuchung.Packtisch is registered further down under its
            // full name, so the two bindings stay separate.
            ServiceProvider.Register<PlusbuchungController>();
            ServiceProvider.Register<MinusbuchungController>();
            // Sammelkommissionierung, BoxenFuellen and RollendeKommissionierung controllers each
            // have their own request interfaces further down, and several of those share simple
            // names across namespaces.
            ServiceProvider.Register<SammelkommissionierungController>();
            ServiceProvider.Register<BoxenFuellenController>();
            ServiceProvider.Register<RollendeKommissionierungController>();
            ServiceProvider.Register<InfoController>();
            ServiceProvider.Register<InventurController>();
            ServiceProvider.Register<ArtikelzustandController>();
            ServiceProvider.Register<UmlagerungController>();
            // EinlagerungController is found through the Domain.Einlagerung using. The domain
            // class of the same process relies on the Einlagerung alias at the top instead.
            ServiceProvider.Register<EinlagerungController>();
            ServiceProvider.Register<SammelUmlagerungController>();
            ServiceProvider.Register<NachschubController>();
            ServiceProvider.Register<RetoureController>();
            // Bound with RegisterSingleton under an interface, like IPermanentInventurController
            // below. OnStart resolves it eagerly and Dispose releases it, so changing this binding
            // affects both lifecycle hooks.
            ServiceProvider.RegisterSingleton<IAutoStoreController, AutoStoreController>();
            ServiceProvider.Register<NachschubProduktionController>();
            // The permanent inventory controller lives directly in Domain, hence its full name.
            // Its domain counterpart IPermanentInventur is registered with plain Register in the
            // domain section.
            ServiceProvider.RegisterSingleton<IPermanentInventurController, CYLATRO.WMS.MobileApp.Domain.PermanentInventurController>();

            // Packtisch variants begin here. Each sits in its process namespace or in a Packtisch
            // sub-namespace, and the full names keep them apart from the same-named or similarly
            // named controllers above.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Plusbuchung.Packtisch.PlusbuchungController>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Minusbuchung.MinusbuchungPacktischController>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Wareneingang.WareneingangPacktischController>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.FreierWareneingang.FreierWareneingangPacktischController>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Artikelzustand.ArtikelzustandPacktischController>();
            // The last Packtisch controller. Like the others, it is registered by concrete type
            // and has no interface.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Inventur.InventurPacktischController>();

            //Domains
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Startup>();
            // Domain classes are bound by concrete type, like their controllers. Full names are
            // used throughout, which also settles cases where a namespace and a class share a
            // name, such as Domain.Wareneingang.Wareneingang.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Dashboard>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.SettingsDomain>();
            // Namespace and class share the same name here, so only the fully qualified form
            // refers to the class unambiguously.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Wareneingang.Wareneingang>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.FreierWareneingang.FreierWareneingang>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Plusbuchung.Plusbuchung>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Minusbuchung.Minusbuchung>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Sammelkommissionierung.Sammelkommissionierung>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.BoxenFuellen.BoxenFuellen>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.RollendeKommissionierung.RollendeKommissionierung>();
            // InfoDomain is paired with the InfoController registered above. Neither has an
            // interface.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Info.InfoDomain>();

            // The Wareneingang selection steps are bound by interface. SelectArtikel and
            // SelectBestellungOrLieferant are found through the usings.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Wareneingang.ISelectArtikel, SelectArtikel>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Wareneingang.ISelectBestellungOrLieferant, SelectBestellungOrLieferant>();
            // The WMS authorization domain is bound with RegisterSingleton. The next line lets the
            // shared library's IAuthorizationDomain reach it as well.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Domain.IAuthorizationDomain, CYLATRO.WMS.MobileApp.Domain.AuthorizationDomain>();
            // This line uses Register, not RegisterSingleton, but the lambda only forwards to
            // GetInstance of the WMS interface. Each lookup of the shared interface therefore
            // returns what the RegisterSingleton binding above yields, not a separately
            // constructed AuthorizationDomain.
            ServiceProvider.Register<CYLATRO.MobileApp.Shared.Core.Domain.IAuthorizationDomain>(() => ServiceProvider.GetInstance<CYLATRO.WMS.MobileApp.Domain.IAuthorizationDomain>());
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Inventur.InventurDomain>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Artikelzustand.ArtikelzustandDomain>();

            // Umlagerung is generic, and only the form closed over
            // WarenBuchungArtikelInfoWithArtikelKey (from the Model.WarenBuchung using) is
            // registered. Resolving Umlagerung with any other type argument finds no binding from
            // this method.
            ServiceProvider.Register<Umlagerung<WarenBuchungArtikelInfoWithArtikelKey>>();
            // Einlagerung means the class here, not the namespace. The alias at the top pins the
            // simple name to Domain.Einlagerung.Einlagerung.
            ServiceProvider.Register<Einlagerung>();
            ServiceProvider.Register<SammelUmlagerung>();
            ServiceProvider.Register<Nachschub>();
            // RetoureDomain is written with its full name even though Domain.Retoure is imported.
            // Its request objects are in the Retoure request block further down.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Retoure.RetoureDomain>();
            // The two SammelUmlagerung step interfaces are bound to implementations found through
            // the usings. Their server-request counterparts are registered in the Umlagerung
            // request block.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung.IUmlagerungAufUmlagerungsPlatz, UmlagerungAufUmlagerungsPlatz>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung.IUmlagerungAufZielPlatz, UmlagerungAufZielPlatz>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.AuftragZuschnittDomain>();
            // AutoStoreDomain is bound with Register under an interface, while the AutoStore
            // controller and AutoStore state use RegisterSingleton.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.IAutoStoreDomain, CYLATRO.WMS.MobileApp.Domain.AutoStoreDomain>();
            ServiceProvider.Register<NachschubProduktion>();
            // Permanent inventory domain, bound by interface. It pairs with
            // IPermanentInventurController in the controller block and with the check request in
            // the inventory requests.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.IPermanentInventur, CYLATRO.WMS.MobileApp.Domain.PermanentInventur>();

            //Service
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Service.ISettingsData, CYLATRO.WMS.MobileApp.Service.SettingsData>();
            // Same bridging pattern as the application controller: the shared ISettingsData
            // resolves through the WMS ISettingsData, so both interfaces reach what that one
            // binding returns. OnCurrentMobileServerChanged reads CurrentMobileServer through the
            // WMS interface.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.Service.ISettingsData>(() => ServiceProvider.GetInstance<CYLATRO.WMS.MobileApp.Service.ISettingsData>());
            // TracingContextProvider is pinned to the WMS Logging class by the alias at the top,
            // even though a shared Logging namespace is imported too.
            ServiceProvider.Register<ITracingContextProvider, TracingContextProvider>();
            // Server-connection service, bound alongside the settings that hold the current mobile
            // server.
            ServiceProvider.Register<IMobileServerService, MobileServerService>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Domain.Wareneingang.ISelectArtikel, SelectArtikel>();
            // Service-request bindings start here, each mapping one interface to one request
            // class. Variants with and without keyword are separate interfaces, so a caller picks
            // one explicitly.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IOffenePositionenDerBestellungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.OffenePositionenDerBestellungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IOffenePositionenDerBestellungServiceRequestMitKeyword, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.OffenePositionenDerBestellungServiceRequestMitKeyword>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IOffeneBestellungenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.OffeneBestellungenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.ILieferantenMitOffenenBestellungenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.LieferantenMitOffenenBestellungenServiceRequest>();
            // FreierWareneingang requests live in their own namespace. Some are registered later
            // in the Wareneingang namespace, such as IFreierWareneingangServiceRequest.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.ILieferantenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.LieferantenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.IFindLieferantenArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.FindLieferantenArtikelServiceRequest>();
            // General storage-place lookups sit directly in Service.Requests because several
            // processes use them, not only Wareneingang.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.ILagerPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.LagerPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.ILagerPlatzMitBestandServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.LagerPlatzMitBestandServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IOffenePositionenDesLieferantenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.OffenePositionenDesLieferantenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IOffenePositionenDesLieferantenServiceRequestMitKeyword, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.OffenePositionenDesLieferantenServiceRequestMitKeyword>();
            // Image requests for articles and manufacturers. Adding an article image lives in the
            // Informationen namespace instead.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IImageServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.ImageServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IHerstellerImageServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.HerstellerImageServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IAddArtikelImageServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.AddArtikelImageServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IEingelagerteArtikelDerBestellungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.EingelagerteArtikelDerBestellungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IEingelagerteArtikelDesLieferantenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.EingelagerteArtikelDesLieferantenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.ILeerePlaetzeFuerArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.LeerePlaetzeFuerArtikelServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IBelegtePlaetzeMitArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.BelegtePlaetzeMitArtikelServiceRequest>();
            // The generic request interface is closed over Model.Artikel.Artikel. Only that closed
            // form is bound, so other type arguments have no registration from this method.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IFindArtikelByArtikelSpeicherServiceRequest<CYLATRO.WMS.MobileApp.Model.Artikel.Artikel>, CYLATRO.WMS.MobileApp.Service.Requests.FindArtikelByArtikelSpeicherServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IFindArtikelForInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.FindArtikelForInventurServiceRequest>();
            // Authorization requests: token login, login, logout, user list and IP test. They sit
            // next to the AuthorizationController and AuthorizationDomain bound above.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Authorization.IAuthorizationByTokenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Authorization.AuthorizationByTokenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Authorization.ILoginServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Authorization.LoginServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Authorization.ILogoutServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Authorization.LogoutServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Authorization.IFindAllBenutzerServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Authorization.FindAllBenutzerServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Authorization.ITestIpServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Authorization.TestIpServiceRequest>();
            // Despite the Wareneingang namespace, this binds the Einlagerung request. The
            // FreierWareneingang request on the next line is in the same namespace.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IEinlagerungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.EinlagerungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IFreierWareneingangServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.FreierWareneingangServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.ICompleteBestellungenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.CompleteBestellungenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.IFindOffeneBestellungenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.FreierWareneingang.FindOffeneBestellungenServiceRequest>();
            // Unlike the request bindings around it, the image provider is bound with
            // RegisterSingleton.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Service.IImageProvider, CYLATRO.WMS.MobileApp.Service.ImageProvider>();
            // Booking requests for Plusbuchung and Minusbuchung. Each sits in its own namespace
            // under Service.Requests.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung.IPlusbuchungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung.PlusbuchungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung.IMinusbuchungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung.MinusbuchungServiceRequest>();
            // Sammelkommissionierung starts a pick list either by id or by number, so two separate
            // request interfaces are bound.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IStartPicklisteByIdServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.StartPicklisteByIdServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IStartPicklisteByNumberServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.StartPicklisteByNumberServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IStartPicklisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.StartPicklisteServiceRequest>();
            // Sammelkommissionierung and RollendeKommissionierung reuse simple interface names
            // such as IPickArtikelServiceRequest, IGetPicklistenVorlagenServiceRequest,
            // ICreatePicklisteServiceRequest and IDeletePicklisteServiceRequest. The full names
            // keep each process on its own implementation.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IPickArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.PickArtikelServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IPickArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.PickArtikelServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IGetPicklistenStatusOffenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.GetPicklistenStatusOffenServiceRequest>();
            // The BoxenFuellen status request sits among the pick-list status requests but belongs
            // to the BoxenFuellen namespace.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.IGetPicklistenStatusBoxenFertigServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.GetPicklistenStatusBoxenFertigServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IGetKommissionierwagenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.GetKommissionierwagenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IGetPicklistenVorlagenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.GetPicklistenVorlagenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IGetPicklistenVorlagenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.GetPicklistenVorlagenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.ICreatePicklisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.CreatePicklisteServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.ICreatePicklisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.CreatePicklisteServiceRequest>();
            // Requests about Kommissionierwagen are registered only for RollendeKommissionierung.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IGetAllKommissionierwagenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.GetAllKommissionierwagenServiceRequest>();

            // Kommissionierung requests shared by the picking processes: box info, pick-list
            // overview, storage-place lookup by id or name, status reset and swapping a storage
            // place.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetBoxenInfoForLagerPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetBoxenInfoForLagerPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IDeleteWms2LightServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.DeleteWms2LightServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetPicklisteUebersichtServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetPicklisteUebersichtServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetLagerPlatzForKommissionierungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetLagerPlatzForKommissionierungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetLagerPlatzForKommissionierungByNameServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetLagerPlatzForKommissionierungByNameServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IResetPicklisteStatusServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.ResetPicklisteStatusServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IKommissionierungLagerplatzTauschenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.KommissionierungLagerplatzTauschenServiceRequest>();

            // AutoStore requests cover ports (list all, state, close) and bins (request, close).
            // They are the server-side counterpart of IAutoStoreController and IAutoStoreDomain.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.IGetAllAutoStorePortServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.GetAllAutoStorePortServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.IGetAutoStorePortStateServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.GetAutoStorePortStateServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.IRequestAutoStoreBinServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.RequestAutoStoreBinServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.ICloseAutoStoreBinServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.CloseAutoStoreBinServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.ICloseAutoStorePortServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.AutoStore.CloseAutoStorePortServiceRequest>();
            // Pick-list position places and the pick-list bin request connect the Kommissionierung
            // and Sammelkommissionierung flows with the AutoStore bin handling above.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetPicklistenPosPlaetzeServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetPicklistenPosPlaetzeServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IRequestPicklisteBinServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.RequestPicklisteBinServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.IDeletePicklisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung.DeletePicklisteServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IDeletePicklisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.DeletePicklisteServiceRequest>();
            // Article lookup on a storage place, by place alone or with a keyword. These are two
            // interfaces, mirroring the keyword pairs in Wareneingang.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IGetAllArtikelAufWarenLagerPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.GetAllArtikelAufWarenLagerPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.GetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetPicklistenVorlagenAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetPicklistenVorlagenAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetPickDetailsServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetPickDetailsServiceRequest>();
            // Inventory requests from listing and creating through start, place selection, saving
            // articles, marking counted, booking and aborting.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IGetInventurenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.GetInventurenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IGetInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.GetInventurServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.ICreateInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.CreateInventurServiceRequest>();
            // This create request lives in the Informationen namespace, not Inventur, even though
            // it sits among the inventory requests.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.ICreateSingleInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.CreateSingleInventurServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IStartInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.StartInventurServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.ISelectLagerPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.SelectLagerPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.ISaveArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.SaveArtikelServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.ISetInventurGezaehltServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.SetInventurGezaehltServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IBucheInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.BucheInventurServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IAbortInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.AbortInventurServiceRequest>();

            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IAddLagerplatzToInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.AddLagerplatzToInventurServiceRequest>();
            // These two inventory lookups have interface names without the ServiceRequest suffix.
            // The binding works the same way.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IGetAusbuchenArtikelForInventur, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.GetAusbuchenArtikelForInventur>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IGetEinbuchenArtikelForInventur, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.GetEinbuchenArtikelForInventur>();
            // Check request used by permanent inventory. It lives directly in Service.Requests.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.ICheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.CheckArtikelAufWarenLagerPlatzForPermanentInventurServiceRequest>();

            // Inventory requests that work with bins and whole storage areas: close the current
            // bin and get the next one, create and complete in one step, and list storage places.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.ICloseCurrentAndGetNextBinServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.CloseCurrentAndGetNextBinServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.ICreateAndCompleteInventurServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.CreateAndCompleteInventurServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IGetWarenLagerPlaetzeServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Inventur.GetWarenLagerPlaetzeServiceRequest>();

            // BoxenFuellen requests: start, fill a box, select a box.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.IStartBoxenFuellenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.StartBoxenFuellenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.IFuelleBoxServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.FuelleBoxServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.ISelectBoxServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.SelectBoxServiceRequest>();

            // IBoxenTauschenServiceRequest exists in both RollendeKommissionierung and
            // Informationen, each bound to its own class by its full name.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IBoxenTauschenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.BoxenTauschenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IBoxenTauschenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.BoxenTauschenServiceRequest>();

            // Box content lookups. The general one lives in Service.Requests; the first-box and
            // second-box variants and repacking belong to RollendeKommissionierung.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IGetAllArtikelInBoxServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.GetAllArtikelInBoxServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IGetAllArtikelInFirstBoxServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.GetAllArtikelInFirstBoxServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IGetAllArtikelInSecondBoxServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.GetAllArtikelInSecondBoxServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.IBoxenUmpackenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.RollendeKommissionierung.BoxenUmpackenServiceRequest>();

            // Artikelzustand requests: change state, find articles with state on a storage place
            // (plain or by keyword) and find the states of an article.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.IChangeArtikelZustandServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.ChangeArtikelZustandServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.FindArtikelWithZustandAufWarenLagerPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.FindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.IFindZustandByArtikel, CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.FindZustandByArtikel>();

            // Umlagerung requests come in pairs, an article variant and a Platz variant, for each
            // target: direct, via an Umlagerungsplatz, onto the target place, and within the
            // storage.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IGetAllUmlagerungsPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.GetAllUmlagerungsPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IGetAllWarenEingangsPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.GetAllWarenEingangsPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IUmlagerungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.UmlagerungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IPlatzUmlagerungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.PlatzUmlagerungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IUmlagerungAufUmlagerungsPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.UmlagerungAufUmlagerungsPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IPlatzUmlagerungAufUmlagerungsPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.PlatzUmlagerungAufUmlagerungsPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IUmlagerungAufZielPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.UmlagerungAufZielPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IPlatzUmlagerungAufZielPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.PlatzUmlagerungAufZielPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.IPlatzInLagerUmlagerungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung.PlatzInLagerUmlagerungServiceRequest>();

            // Warehouse list used by SammelUmlagerung.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung.IGetAllWarenLagerServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung.GetAllWarenLagerServiceRequest>();

            // Goods-in place lookup for Einlagerung and Umlagerungsplatz lookup for
            // SammelUmlagerung. They have similar names but different namespaces.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Einlagerung.IGetWarenEingangsPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Einlagerung.GetWarenEingangsPlatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung.IGetUmlagerungsPlatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.SammelUmlagerung.GetUmlagerungsPlatzServiceRequest>();

            // Feedback and bug-report send requests. The handlers that use these types are bound
            // with RegisterSingleton further down.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics.ISendFeedbackServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics.SendFeedbackServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics.ISendBugReportServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Diagnostics.SendBugReportServiceRequest>();

            // Informationen lookups for storage places, article details, boxes (by article, id or
            // name) and a storage place by id.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IFindAllWarenLagerPlatzByArtikel, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.FindAllWarenLagerPlatzByArtikel>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IFindArtikelDetails, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.FindArtikelDetails>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IFindBoxByArtikel, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.FindBoxByArtikel>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IFindBoxById, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.FindBoxById>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IFindBoxByName, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.FindBoxByName>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IGetLagerPlatzById, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.GetLagerPlatzById>();

            // Keyword article search that returns a list. It lives directly in Service.Requests.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IFindArtikelByKeywordServiceListRequest, CYLATRO.WMS.MobileApp.Service.Requests.FindArtikelByKeywordServiceListRequest>();

            // Informationen changes: article details and the Vorgabeplatz (read, change, delete),
            // plus the storage-area lookup.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IChangeArtikelDetails, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.ChangeArtikelDetails>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IGetVorgabeplatzByArtikelServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.GetVorgabeplatzByArtikelServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IChangeVorgabeplatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.ChangeVorgabeplatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IDeleteVorgabeplatzServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.DeleteVorgabeplatzServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.IGetWarenLagerBereichServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.GetWarenLagerBereichServiceRequest>();

            // Nachschub requests: list amount and the articles on the Nachschub list.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Nachschub.IGetNachschublisteMengeServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Nachschub.GetNachschublisteMengeServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Nachschub.IGetAllArtikelAufNachschublisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Nachschub.GetAllArtikelAufNachschublisteServiceRequest>();

            // Dashboard counters and lists for pick lists, packages, shipping boxes, pick carts,
            // inventories and orders.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetPicklistenAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetPicklistenAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetPaketeAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetPacketeAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetVersandboxenAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetVersandboxenAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetPickwagenAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetPickwagenAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetInventurAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetInventurAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetAuftragAnzahlServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetAuftragAnzahlServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetAuftragListServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetAuftragListServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.IGetPaketeListServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Dashboard.GetPaketeListServiceRequest>();

            // Search-type lookup for the Informationen screens. The SearchTypeIdFormatter is bound
            // in the formatter block below.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Informationen.ISearchForTypesServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Informationen.SearchForTypesServiceRequest>();

            // Retoure requests cover finding the order, its articles (plain or by keyword), return
            // reasons, booking, deleting, resetting and the per-article state lookup.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IAuftragForRetoureServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.AuftragForRetoureServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IGetAllArtikelFromAuftragServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.GetAllArtikelFromAuftragServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IGetAllArtikelFromAuftragByKeywordServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.GetAllArtikelFromAuftragByKeywordServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IFindReturnReasonServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.FindReturnReasonServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IRetoureServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.RetoureServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IDeleteRetoureServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.DeleteRetoureServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IResetRetoureServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.ResetRetoureServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Retoure.IFindZustandForRetoureByArtikel, CYLATRO.WMS.MobileApp.Service.Requests.Retoure.FindZustandForRetoureByArtikel>();
            // Additional-options request, bound next to the Retoure block but in the general
            // Service.Requests namespace.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IGetAdditionalOptionsServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.GetAdditionalOptionsServiceRequest>();

            // Certificate-info request in the Authorization namespace.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Authorization.IGetCertificateInfoServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Authorization.GetCertificateInfoServiceRequest>();


            // Teilmengen requests: definition, value calculation, stock, cutting and taking a
            // Teilmenge from an order. The subset lookup for pick lists follows.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.IGetTeilmengenDefinitionServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.GetTeilmengenDefinitionServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.ICalculateTeilmengenValuesServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.CalculateTeilmengenValuesServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.IGetTeilmengenBestandServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.GetTeilmengenBestandServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.ITeilmengenZuschnittServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.TeilmengenZuschnittServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.IGetTeilmengeFromAuftragServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Teilmengen.GetTeilmengeFromAuftragServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetPicklistenSubsetsForSubset, CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.GetPicklistenSubsetsForSubset>();

            // Lookup of places with the same MHD/Charge, in the Wareneingang namespace.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IPlaetzeWithSameMhdChargeServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.PlaetzeWithSameMhdChargeServiceRequest>();

            // Parameter objects for page view models and base view models are bound with
            // RegisterSingleton.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.IPageViewModelParams, CYLATRO.WMS.MobileApp.ViewModel.Base.PageViewModelParams>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams, CYLATRO.WMS.MobileApp.ViewModel.Base.BaseViewModelParams>();

            // Shared-library interfaces bound to app implementations found through the usings:
            // text broadcast, sound, exception handling and sharing.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.ITextBroadcastService, TextBroadcastService>();
            ServiceProvider.RegisterSingleton<ISoundPlayService, SoundPlayService>();
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.IExceptionHandler, ExceptionHandler>();
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.IShareService, ShareService>();

            // The alias at the top makes IBugReportHandler mean the WMS Diagnostics interface,
            // even though the shared Diagnostics namespace is imported too.
            ServiceProvider.RegisterSingleton<IBugReportHandler, BugReportHandler>();
            // The feedback handler is bound under the shared interface to the WMS class, both
            // written in full.
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.Diagnostics.IFeedbackHandler, CYLATRO.WMS.MobileApp.Diagnostics.FeedbackHandler>();

            // Package manager service, bound with RegisterSingleton through the usings.
            ServiceProvider.RegisterSingleton<IPackageManagerService, PackageManagerService>();

            // Formula service under the WMS interface. Bluetooth uses the shared interface with a
            // WMS implementation.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Service.IFormulaService, CYLATRO.WMS.MobileApp.Service.FormulaService>();
            ServiceProvider.RegisterSingleton<CYLATRO.MobileApp.Shared.Core.Service.IBluetoothService, CYLATRO.WMS.MobileApp.Service.BluetoothService>();

            // Shared parameter object for process controllers, bound once with RegisterSingleton.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Domain.IProcessControllerParams, CYLATRO.WMS.MobileApp.Domain.ProcessControllerParams>();

            // Built right away instead of through a factory. It gets two resource base names, this
            // app's assembly (GetTypeInfo comes from the System.Reflection using) and the
            // ICultureInfoWrapper resolved now. That is why base.RegisterServices has to run
            // before this point.
            var localizationProvider = new ResourceLocalizationProvider("CYLATRO.WMS.MobileApp.Properties.WMS-Mobile-App",
                "CYLATRO.WMS.MobileApp.Properties.WMS-Mobile-Server_Exceptions",
                typeof(MobileClient).GetTypeInfo().Assembly, ServiceProvider.GetInstance<ICultureInfoWrapper>());
            // The factory returns the captured object. Every ILocalizationProvider lookup
            // therefore gets this one instance, holding the culture wrapper resolved when it was
            // built.
            ServiceProvider.RegisterSingleton<ILocalizationProvider>(() => localizationProvider);
            
            // Quantity parsing and formatting, plus the text-to-speech formatter, are bound with
            // RegisterSingleton.
            ServiceProvider.RegisterSingleton<IMengeParser, MengeParser>();
            ServiceProvider.RegisterSingleton<IMengeFormatter, MengeFormatter>();
            ServiceProvider.RegisterSingleton<ITextToSpeechFormatter, TextToSpeechFormatter>();

            // From here on, every formatter binding uses RegisterSingleton. This interface is
            // implemented by DateTimeToDateFormatter from the Dashboard view-model namespace.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Dashboard.IDateTimeToStringFormatter, CYLATRO.WMS.MobileApp.ViewModel.Dashboard.DateTimeToDateFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IBoxPlatzStatusFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.BoxPlatzStatusFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IBoxPlatzInfoFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.BoxPlatzInfoFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IWarenLagerPlatzStatusFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.WarenLagerPlatzStatusFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IWarenLagerPlatzTypFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.WarenLagerPlatzTypFormatter>();
            // The two Info formatters live in ViewModel.Info.BaseViewModels rather than
            // ViewModel.Base.Formatter.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.ISearchOptionIdFormatter, CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.SearchOptionIdFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.ISearchTypeIdFormatter, CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels.SearchTypeIdFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubTypeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.NachschubTypeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IKommissionierwagenStatusFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.KommissionierwagenStatusFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IPicklistenStatusFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.PicklistenStatusFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ITimeIntervalFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.TimeIntervalFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IWidgetTypeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.WidgetTypeFormatter>();
            // The workflow object formatter sits in ViewModel.Base.Workflows. It pairs with the
            // workflow request registered after the formatters.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows.IWorkflowObjectFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Workflows.WorkflowObjectFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubSortierungFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.NachschubSortierungFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ISortDirectionFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.SortDirectionFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IBugReportSendModeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.BugReportSendModeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IArtikelSpeicherTypeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ArtikelSpeicherTypeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IIdentifierHandlingFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IdentifierHandlingFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IPicklistenSortierungFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.PicklistenSortierungFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IMengenEingabeModeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.MengenEingabeModeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IPicklistenTypFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.PicklistenTypFormatter>();
            // AutoStore bin and port mode formatters. They are the display side of the AutoStore
            // requests above.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IAutoStoreBinModeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.AutoStoreBinModeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IAutoStorePortModeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.AutoStorePortModeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.ILieferantenBestellungStatusFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.LieferantenBestellungStatusFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.INachschubBereichTypeFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.NachschubBereichTypeFormatter>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IBuchungSuccessBroadcastOptionFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.BuchungSuccessBroadcastOptionFormatter>();

            // Last formatter of the block, for the quick-button pick process.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.IQuickButtonPickProzessFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter.QuickButtonPickProzessFormatter>();

            // Serial-number lookup, part of the Artikelzustand request family registered earlier.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.IGetSeriennummernByArtikel, CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand.GetSeriennummernByArtikel>();

            // Workflow execution request. Its objects are displayed through
            // IWorkflowObjectFormatter.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IExecuteWorkflowServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.ExecuteWorkflowServiceRequest>();

            // Print request, with its template-type formatter on the next line. The formatter is
            // in ViewModel.Base.Drucken.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IExecuteDruckServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.ExecuteDruckServiceRequest>();
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken.IDruckVorlagenTypObjectFormatter, CYLATRO.WMS.MobileApp.ViewModel.Base.Drucken.DruckVorlagenTypObjectFormatter>();

            // The data mapper is bound with RegisterSingleton under its interface.
            ServiceProvider.RegisterSingleton<CYLATRO.WMS.MobileApp.Model.Mappings.IDataMapper, CYLATRO.WMS.MobileApp.Model.Mappings.DataMapper>();

            // NachschubProduktion requests: pick lists, a single pick list, booking, positions,
            // boxes and areas.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.IGetNachschubProduktionPicklistenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.GetNachschubProduktionPicklistenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.IGetNachschubProduktionPicklisteServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.GetNachschubProduktionPicklisteServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.INachschubProduktionServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen.NachschubProduktionServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.IGetNachschubProduktionPositionenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.GetNachschubProduktionPositionenServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.IGetBoxenForNachschubProduktionServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.GetBoxenForNachschubProduktionServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.IGetBereicheForNachschubProduktionServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.NachschubProduktion.GetBereicheForNachschubProduktionServiceRequest>();

            // Article lookup by id and storage place. Despite the Async suffix, it is registered
            // like the other request classes.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.IGetArtikelByIdAndLagerplatzAsync, CYLATRO.WMS.MobileApp.Service.Requests.GetArtikelByIdAndLagerplatzAsync>();

            // LieferAvis package lookups: general, per order and per supplier, following the
            // order/supplier split used by the other Wareneingang requests.
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.IFindLieferAvisPaketeServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.FindLieferAvisPaketeServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.ILieferAvisPaketeDerBestellungServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.LieferAvisPaketeDerBestellungServiceRequest>();
            ServiceProvider.Register<CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.ILieferAvisPaketeDesLieferantenServiceRequest, CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang.LieferAvisPaketeDesLieferantenServiceRequest>();
        }
        
        /// <summary>
        /// Runs when the selected mobile server changes. It rebinds every Data.Services interface
        /// to the Local demo family or the Server family, but only when the family currently bound
        /// differs from the one the new server needs.
        /// </summary>
        protected override void OnCurrentMobileServerChanged()
        {
            // Base handling runs before the rebinding below.
            base.OnCurrentMobileServerChanged();

            // Read through the WMS ISettingsData, which the shared interface forwards to according
            // to RegisterServices.
            var settingsData = ServiceProvider.GetInstance<CYLATRO.WMS.MobileApp.Service.ISettingsData>();
            // Only a Url exactly equal to "Fake" selects the local demo data; string == compares
            // ordinally and is case-sensitive. With no settings object or no current server, the
            // null-conditional chain yields null, which matches neither demo value, so the client
            // is treated as a real server.
            var isDemoServer = settingsData?.CurrentMobileServer?.Url == "Fake";
            // The second demo Url uses the local services too, but with the Packtisch data
            // provider and licence service.
            var isDemoPacktischServer = settingsData?.CurrentMobileServer?.Url == "FakePacktisch";

            // IArtikelService stands for the whole family: only its bound class is inspected, and
            // both branches below register it together with every other data service. IsRegistered
            // covers the first call, when nothing is bound yet; then both flags are false and the
            // Url alone decides. GetType is compared with ==, so a derived class would not count.
            var isServerConnection = ServiceProvider.IsRegistered<Data.Services.IArtikelService>() &&
                                     ServiceProvider.GetInstanceOrNull<Data.Services.IArtikelService>()?.GetType() == typeof(Data.Providers.Server.ArtikelService);

            // Same test for the Local family. At most one of the two flags can be true, because an
            // instance has one exact type.
            var isDemoConnection = ServiceProvider.IsRegistered<Data.Services.IArtikelService>() &&
                                   ServiceProvider.GetInstanceOrNull<Data.Services.IArtikelService>()?.GetType() == typeof(Data.Providers.Local.ArtikelService);

            // Either demo Url counts as demo for choosing the family. The two flags above are used
            // again only to pick the data provider.
            var isDemo = isDemoServer || isDemoPacktischServer;

            // Example: Url "Fake" while the Server ArtikelService is bound gives isDemo true and
            // isDemoConnection false, so the Local family is registered. A second call with the
            // same Url finds the Local ArtikelService, skips this block, and leaves all bindings
            // unchanged.
            if (isDemo && !isDemoConnection)
            {
                // Only the data provider and licence service differ between the two demo Urls.
                // Every local service bound after this if/else is the same for both.
                if (isDemoServer)
                {
                    // Plain demo Url: the general local data provider and licence service.
                    ServiceProvider.Register<Data.Providers.Local.IDataProvider, Data.Providers.Local.DataProvider>();
                    ServiceProvider.Register<Data.Providers.Local.ILizenzService, Data.Providers.Local.LizenzService>();
                }
                else if (isDemoPacktischServer)
                {
                    // Packtisch demo Url: the Packtisch-specific data provider and licence
                    // service.
                    ServiceProvider.Register<Data.Providers.Local.IDataProvider, Data.Providers.Local.PacktischDataProvider>();
                    ServiceProvider.Register<Data.Providers.Local.ILizenzService, Data.Providers.Local.PacktischLizenzService>();
                }

                // Local service set. It has to list the same interfaces as the Server set in the
                // other branch; a service missing from one side is not rebound when the family
                // switches.
                ServiceProvider.Register<Data.Services.IArtikelService, Data.Providers.Local.ArtikelService>();
                ServiceProvider.Register<Data.Services.IBestellungService, Data.Providers.Local.BestellungService>();
                ServiceProvider.Register<Data.Services.ILagerPlatzService, Data.Providers.Local.LagerPlatzService>();
                ServiceProvider.Register<Data.Services.ILieferantService, Data.Providers.Local.LieferantService>();
                ServiceProvider.Register<Data.Services.ILieferAvisService, Data.Providers.Local.LieferAvisService>();
                ServiceProvider.Register<Data.Services.IUserService, Data.Providers.Local.UserService>();
                ServiceProvider.Register<Data.Services.IWarenBuchungService, Data.Providers.Local.WarenBuchungService>();

				// Image service. The local and server image services are swapped together with the
				// rest, while IImageProvider from RegisterServices stays as it is.
				ServiceProvider.Register<Data.Services.IImageService, Data.Providers.Local.ImageService>();
                ServiceProvider.Register<Data.Services.IWarenLagerService, Data.Providers.Local.WarenLagerService>();
                ServiceProvider.Register<Data.Services.IPicklisteService, Data.Providers.Local.PicklisteService>();
                ServiceProvider.Register<Data.Services.IInventurService, Data.Providers.Local.InventurService>();
                ServiceProvider.Register<Data.Services.IBoxPlatzService, Data.Providers.Local.BoxPlatzService>();
                ServiceProvider.Register<Data.Services.IZustandService, Data.Providers.Local.ZustandService>();
                ServiceProvider.Register<Data.Services.IVorgabeplatzService, Data.Providers.Local.VorgabeplatzService>();
                ServiceProvider.Register<Data.Services.IWarenLagerBereichService, Data.Providers.Local.WarenLagerBereichService>();
                ServiceProvider.Register<Data.Services.ISeriennummerService, Data.Providers.Local.SeriennummerService>();
                // Workflow, additional options, Nachschub, dashboard, printing, info, Retoure,
                // diagnostics, AutoStore and NachschubProduktion follow, in the same order as the
                // Server branch, which keeps the two lists easy to compare.
                ServiceProvider.Register<Data.Services.IWorkflowService, Data.Providers.Local.WorkflowService>();
                ServiceProvider.Register<Data.Services.IAdditionalOptionsService, Data.Providers.Local.AdditionalOptionsService>();
                ServiceProvider.Register<Data.Services.INachschubService, Data.Providers.Local.NachschubService>();
                ServiceProvider.Register<Data.Services.IDashboardService, Data.Providers.Local.DashboardService>();
                ServiceProvider.Register<Data.Services.IDruckService, Data.Providers.Local.DruckService>();
                ServiceProvider.Register<Data.Services.IInfoService, Data.Providers.Local.InfoService>();
                ServiceProvider.Register<Data.Services.IRetoureService, Data.Providers.Local.RetoureService>();
                ServiceProvider.Register<Data.Services.IDiagnosticsService, Data.Providers.Local.DiagnosticsService>();
                ServiceProvider.Register<Data.Services.IAutoStoreService, Data.Providers.Local.AutoStoreService>();
                // Last Local service. The Server list below ends with the same interface.
                ServiceProvider.Register<Data.Services.INachschubProduktionService, Data.Providers.Local.NachschubProduktionService>();
            }
            else if (!isDemo && !isServerConnection)
            {
                // Reached only for a non-demo Url while the Server ArtikelService is not bound: on
                // the first call, or after a demo session. With a real Url and Server services
                // already bound, neither branch runs and nothing changes. IDataProvider and
                // ILizenzService are not touched here.
                ServiceProvider.Register<Data.Services.IArtikelService, Data.Providers.Server.ArtikelService>();
                ServiceProvider.Register<Data.Services.IBestellungService, Data.Providers.Server.BestellungService>();
                ServiceProvider.Register<Data.Services.ILagerPlatzService, Data.Providers.Server.LagerPlatzService>();
                ServiceProvider.Register<Data.Services.ILieferantService, Data.Providers.Server.LieferantService>();
                ServiceProvider.Register<Data.Services.ILieferAvisService, Data.Providers.Server.LieferAvisService>();
                ServiceProvider.Register<Data.Services.IUserService, Data.Providers.Server.UserService>();
                ServiceProvider.Register<Data.Services.IWarenBuchungService, Data.Providers.Server.WarenBuchungService>();
                
                // Server image service, paired with the Local ImageService in the demo branch.
                ServiceProvider.Register<Data.Services.IImageService, Data.Providers.Server.ImageService>();
                ServiceProvider.Register<Data.Services.IWarenLagerService, Data.Providers.Server.WarenLagerService>();
                ServiceProvider.Register<Data.Services.IPicklisteService, Data.Providers.Server.PicklisteService>();
                ServiceProvider.Register<Data.Services.IInventurService, Data.Providers.Server.InventurService>();
                ServiceProvider.Register<Data.Services.IBoxPlatzService, Data.Providers.Server.BoxPlatzService>();
                ServiceProvider.Register<Data.Services.IZustandService, Data.Providers.Server.ZustandService>();
                ServiceProvider.Register<Data.Services.IVorgabeplatzService, Data.Providers.Server.VorgabeplatzService>();
                ServiceProvider.Register<Data.Services.IWarenLagerBereichService, Data.Providers.Server.WarenLagerBereichService>();
                ServiceProvider.Register<Data.Services.ISeriennummerService, Data.Providers.Server.SeriennummerService>();
                ServiceProvider.Register<Data.Services.IWorkflowService, Data.Providers.Server.WorkflowService>();
                ServiceProvider.Register<Data.Services.IAdditionalOptionsService, Data.Providers.Server.AdditionalOptionsService>();
                ServiceProvider.Register<Data.Services.INachschubService, Data.Providers.Server.NachschubService>();
                ServiceProvider.Register<Data.Services.IDashboardService, Data.Providers.Server.DashboardService>();
                ServiceProvider.Register<Data.Services.IDruckService, Data.Providers.Server.DruckService>();
                ServiceProvider.Register<Data.Services.IInfoService, Data.Providers.Server.InfoService>();
                ServiceProvider.Register<Data.Services.IRetoureService, Data.Providers.Server.RetoureService>();
                ServiceProvider.Register<Data.Services.IDiagnosticsService, Data.Providers.Server.DiagnosticsService>();
                ServiceProvider.Register<Data.Services.IAutoStoreService, Data.Providers.Server.AutoStoreService>();
                // Last Server service. It matches the final entry of the Local list, so both
                // families cover the same set of interfaces.
                ServiceProvider.Register<Data.Services.INachschubProduktionService, Data.Providers.Server.NachschubProduktionService>();
            }
        }
    }
}
