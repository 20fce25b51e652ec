/*
 * Opens every page the app registers, in one process, started the way Android starts it. The test
 * starts the app, then passes a RouteList to App.RegisterPages to collect the route keys. For each
 * key it builds the view model named in ViewModelOfRoute, using the model from ModelOfRoute if
 * there is one. It asks the navigation service for the page, then forces the page's templates to
 * build so errors hidden in them come out. Each route's exception is caught and recorded, so a
 * single run lists every broken route before the final assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using Android.Runtime;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Xamarin.Android;
using Xamarin.Forms;
using Xunit;
using Domain = CYLATRO.WMS.MobileApp.Domain;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;
using VM = CYLATRO.WMS.MobileApp.ViewModel;
using WmsApp = CYLATRO.WMS.MobileApp.Xamarin.App;

namespace App.Tests
{
	/// <summary>
	/// Every key that RegisterPages adds must also appear in ViewModelOfRoute. A missing key throws
	/// KeyNotFoundException inside the route's try block, and that route is reported with "(view
	/// model)" after its name.
	/// </summary>
	public class RouteTests
	{
		/// <summary>
		/// The view model each route gets from its controller (or view model) when the app navigates there.
		/// </summary>
		private static readonly Dictionary<string, Type> ViewModelOfRoute = new Dictionary<string, Type>
		{
			["Startup.EnterMobileServer"] = typeof(VM.Startup.EnterMobileServerViewModel),
			["Startup.Login"] = typeof(VM.Startup.LoginViewModel),
			["Dashboard"] = typeof(VM.Dashboard.DashboardViewModel),
			["SelectDashboardWidgetPosition"] = typeof(VM.Dashboard.SelectDashboardWidgetPositionViewModel),
			["DisplayDruckVorlagenPage"] = typeof(VM.Base.Drucken.DisplayDruckVorlagenViewModel),
			["DisplayWorkflowsPage"] = typeof(VM.Base.Workflows.DisplayWorkflowsViewModel),
			["ScanPage"] = typeof(VM.Components.ScanPageViewModel),
			["TeilmengenEingabe"] = typeof(VM.Generic.TeilmengenEingabeViewModel),
			["EnterSeriennummern"] = typeof(VM.Components.EnterSeriennummernViewModel),
			["CountDownMessage"] = typeof(VM.Components.CountDownMessageViewModel),
			["CheckLagerPlatz"] = typeof(VM.Generic.CheckLagerPlatzViewModel),
			["SelectLagerPlatzSameMhdCharge"] = typeof(VM.Generic.SelectLagerPlatzSameMhdChargeViewModel),
			["Settings.Overview"] = typeof(VM.Settings.SettingsViewModel),
			["Settings.Sounds"] = typeof(VM.Settings.SoundsViewModel),
			["Settings.Input"] = typeof(VM.Settings.InputSettingsViewModel),
			["Settings.View"] = typeof(VM.Settings.ViewSettingsViewModel),
			["Settings.MengenEingabeLayout"] = typeof(VM.Settings.MengenEingabeLayoutSettingsViewModel),
			["Settings.MobileServerList"] = typeof(VM.Settings.MobileServerListViewModel),
			["Settings.EnterMobileServer"] = typeof(VM.Settings.EnterMobileServerViewModel),
			["Settings.BluetoothScanner"] = typeof(VM.Settings.BluetoothScannerViewModel),
			["Settings.Log"] = typeof(VM.Settings.LogViewModel),
			["Settings.Licenses"] = typeof(VM.Settings.LicensesViewModel),
			["Settings.License"] = typeof(VM.Settings.LicenseViewModel),
			["Settings.Dashboard"] = typeof(VM.Settings.DashboardSettingsViewModel),
			["Settings.Transfer"] = typeof(VM.Settings.TransferSettingsViewModel),
			["Settings.Barcode"] = typeof(VM.Settings.BarcodeViewModel),
			["Settings.EnterFeedbackPage"] = typeof(VM.Generic.EnterFeedbackViewModel),
			["Settings.SendBugReport"] = typeof(VM.Generic.SendBugReportViewModel),
			["Settings.CreateOrUpdateQuickButtton"] = typeof(VM.Settings.CreateQuickButttonViewModel),
			["Wareneingang.SelectBestellungOrLieferant"] = typeof(VM.Wareneingang.SelectBestellungOrLieferantViewModel),
			["Wareneingang.SelectArtikel"] = typeof(VM.Wareneingang.SelectArtikelViewModel),
			["Wareneingang.SelectLagerPlatz"] = typeof(VM.Wareneingang.SelectLagerPlatzViewModel),
			["Wareneingang.Einkaufspreis"] = typeof(VM.Wareneingang.EnterEinkaufspreisViewModel),
			["FreierWareneingang.SelectLieferant"] = typeof(VM.FreierWareneingang.SelectLieferantViewModel),
			["FreierWareneingang.SelectArtikel"] = typeof(VM.FreierWareneingang.SelectArtikelViewModel),
			["FreierWareneingang.SelectLagerPlatz"] = typeof(VM.FreierWareneingang.SelectLagerPlatzViewModel),
			["Plusbuchung.SelectArtikel"] = typeof(VM.Plusbuchung.SelectArtikelViewModel),
			["Plusbuchung.SelectArtikelPacktisch"] = typeof(VM.Plusbuchung.Packtisch.SelectArtikelViewModel),
			["Plusbuchung.SelectLagerPlatz"] = typeof(VM.Plusbuchung.SelectLagerPlatzViewModel),
			["Plusbuchung.SelectLagerPlatzForArtikel"] = typeof(VM.Plusbuchung.SelectLagerPlatzFromArtikelViewModel),
			["Minusbuchung.SelectLagerPlatz"] = typeof(VM.Minusbuchung.SelectLagerPlatzViewModel),
			["Minusbuchung.SelectLagerPlatzForArtikel"] = typeof(VM.Minusbuchung.SelectLagerPlatzFromArtikelViewModel),
			["Minusbuchung.SelectArtikel"] = typeof(VM.Minusbuchung.SelectArtikelViewModel),
			["Minusbuchung.SelectArtikelPacktisch"] = typeof(VM.Minusbuchung.Packtisch.SelectArtikelViewModel),
			["Umlagerung.SelectQuellLagerPlatz"] = typeof(VM.Umlagerung.SelectQuellLagerPlatzViewModel),
			["Umlagerung.SelectQuellLagerPlatzForArtikel"] = typeof(VM.Umlagerung.SelectQuellLagerPlatzPlatzFromArtikelViewModel),
			["Umlagerung.SelectArtikel"] = typeof(VM.Umlagerung.SelectArtikelViewModel),
			["Umlagerung.SelectZielLagerPlatzForArtikelList"] = typeof(VM.Umlagerung.SelectZielLagerPlatzForArtikelListViewModel),
			["Einlagerung.SelectWarenEingangsPlatz"] = typeof(VM.Einlagerung.SelectWarenEingangsPlatzViewModel),
			["Einlagerung.SelectArtikel"] = typeof(VM.Einlagerung.SelectArtikelViewModel),
			["Einlagerung.SelectZielLagerPlatzForArtikelList"] = typeof(VM.Einlagerung.SelectZielLagerPlatzForArtikelListViewModel),
			["Einlagerung.SelectZielLagerPlatzForKomplettenPlatz"] = typeof(VM.Einlagerung.SelectZielLagerPlatzForKomplettenPlatzViewModel),
			["SammelUmlagerung.SelectUmlagerungsPlatz"] = typeof(VM.SammelUmlagerung.SelectUmlagerungsPlatzViewModel),
			["SammelUmlagerung.SelectQuellLagerPlatz"] = typeof(VM.SammelUmlagerung.SelectQuellLagerPlatzViewModel),
			["SammelUmlagerung.SelectArtikelForUmlagerungsPlatz"] = typeof(VM.SammelUmlagerung.SelectArtikelForUmlagerungsPlatzViewModel),
			["SammelUmlagerung.SelectArtikelForZielPlatz"] = typeof(VM.SammelUmlagerung.SelectArtikelForZielPlatzViewModel),
			["SammelUmlagerung.SelectZielLagerPlatzForArtikelList"] = typeof(VM.SammelUmlagerung.SelectZielLagerPlatzForArtikelListViewModel),
			["SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatz"] = typeof(VM.SammelUmlagerung.SelectZielLagerPlatzForKomplettenPlatzViewModel),
			["SammelUmlagerung.SelectLager"] = typeof(VM.SammelUmlagerung.SelectLagerViewModel),
			["Kommissionierung.MengenBestaetigung"] = typeof(VM.Kommissionierung.MengenBestaetigungViewModel),
			["Kommissionierung.LagerPlatzBestaetigung"] = typeof(VM.Kommissionierung.LagerPlatzBestaetigungViewModel),
			["Kommissionierung.CreateSubstes"] = typeof(VM.Kommissionierung.CreateSubsetsViewModel),
			["Kommissionierung.TeilmengenAuftragZuschnitt"] = typeof(VM.Generic.TeilmengenAuftragZuschnittViewModel),
			["Kommissionierung.ParallelPick"] = typeof(VM.Kommissionierung.ParallelPickViewModel),
			["Kommissionierung.AndererLagerplatz"] = typeof(VM.Kommissionierung.AndererLagerplatzViewModel),
			["Sammelkommissionierung.SelectPickliste"] = typeof(VM.Sammelkommissionierung.SelectPicklisteViewModel),
			["Sammelkommissionierung.CreatePickliste"] = typeof(VM.Sammelkommissionierung.CreatePicklisteViewModel),
			["Sammelkommissionierung.PickArtikel"] = typeof(VM.Sammelkommissionierung.PickArtikelViewModel),
			["BoxenFuellen.SelectPickliste"] = typeof(VM.BoxenFuellen.SelectPicklisteViewModel),
			["BoxenFuellen.FillBoxes"] = typeof(VM.BoxenFuellen.FillBoxesViewModel),
			["BoxenFuellen.BoxenBestaetigung"] = typeof(VM.BoxenFuellen.BoxenBestaetigungViewModel),
			["RollendeKommissionierung.SelectPickwagen"] = typeof(VM.RollendeKommissionierung.SelectPickwagenViewModel),
			["RollendeKommissionierung.CreatePickliste"] = typeof(VM.RollendeKommissionierung.CreatePicklisteViewModel),
			["RollendeKommissionierung.PickArtikel"] = typeof(VM.RollendeKommissionierung.PickArtikelViewModel),
			["RollendeKommissionierung.SelectBox"] = typeof(VM.RollendeKommissionierung.SelectBoxViewModel),
			["RollendeKommissionierung.Boxen"] = typeof(VM.RollendeKommissionierung.BoxenViewModel),
			["RollendeKommissionierung.SelectedBoxen"] = typeof(VM.RollendeKommissionierung.BoxenSelectedViewModel),
			["RollendeKommissionierung.ArtikelInBox"] = typeof(VM.RollendeKommissionierung.ArtikelInBoxViewModel),
			["RollendeKommissionierung.BoxenUmpacken"] = typeof(VM.RollendeKommissionierung.BoxenUmpackenViewModel),
			["Info.Search"] = typeof(VM.Info.Pages.SearchViewModel),
			["Info.Artikel"] = typeof(VM.Info.Pages.ArtikelViewModel),
			["Info.LagerPlatz"] = typeof(VM.Info.Pages.LagerPlatzPageViewModel),
			["Info.BoxPlatz"] = typeof(VM.Info.Pages.BoxPlatzViewModel),
			["Info.ChangeImage"] = typeof(VM.Info.Pages.ChangeImageViewModel),
			["Info.Image"] = typeof(VM.Info.Pages.ImageViewModel),
			["Info.ArtikelImage"] = typeof(VM.Generic.ArtikelImageViewModel),
			["Info.ChangeArtikelDetail"] = typeof(VM.Info.Pages.ChangeArtikelDetailViewModel),
			["Info.SelectSwapedBox"] = typeof(VM.Info.Pages.SelectSwapedBoxViewModel),
			["Info.SwapedBoxSelected"] = typeof(VM.Info.Pages.SwapedBoxSelectedViewModel),
			["Info.TeilmengenZuschnitt"] = typeof(VM.Generic.TeilmengenZuschnittViewModel),
			["Inventur.SelectInventur"] = typeof(VM.Inventur.SelectInventurViewModel),
			["Inventur.SelectLagerPlatz"] = typeof(VM.Inventur.SelectLagerPlatzViewModel),
			["Inventur.CountArtikel"] = typeof(VM.Inventur.CountArtikelViewModel),
			["Inventur.SelectAnzahlPlatz"] = typeof(VM.Inventur.CreateInventurViewModel),
			["Inventur.InventurBuchen"] = typeof(VM.Inventur.InventurBuchenViewModel),
			["Inventur.ArtikelBuchen"] = typeof(VM.Inventur.ArtikelBuchenViewModel<CYLATRO.WMS.MobileApp.Service.Requests.Inventur.IGetAusbuchenArtikelForInventur, VM.Inventur.AusbuchenArtikelPreviewModel>),
			["Artikelzustand.SelectLagerPlatz"] = typeof(VM.Artikelzustand.SelectLagerPlatzViewModel),
			["Artikelzustand.SelectArtikel"] = typeof(VM.Artikelzustand.SelectArtikelViewModel),
			["Artikelzustand.SelectZustand"] = typeof(VM.Artikelzustand.SelectZustandViewModel),
			["Nachschub.SelectNachschubtype"] = typeof(VM.Nachschub.SelectNachschubTypeViewModel),
			["Nachschub.SelectArtikel"] = typeof(VM.Nachschub.SelectNachschubModeViewModel),
			["Retoure.SelectAuftrag"] = typeof(VM.Retoure.SelectAuftragViewModel),
			["Retoure.SelectArtikel"] = typeof(VM.Retoure.SelectArtikelViewModel),
			["Retoure.SelectReturnReason"] = typeof(VM.Retoure.SelectReturnReasonViewModel),
			["Retoure.SelectZustand"] = typeof(VM.Retoure.SelectZustandViewModel),
			["Retoure.SelectLagerPlatz"] = typeof(VM.Retoure.SelectLagerPlatzViewModel),
			["AutoStore.State"] = typeof(VM.AutoStore.AutoStoreStateViewModel),
			["AutoStore.ContentCapacityChoice"] = typeof(VM.AutoStore.ContentCapacityChoiceViewModel),
			["NachschubProduktion.SelectPickliste"] = typeof(VM.NachschubProduktion.SelectPicklisteViewModel),
			["NachschubProduktion.SelectBereich"] = typeof(VM.NachschubProduktion.SelectBereichViewModel),
			["NachschubProduktion.SelectBox"] = typeof(VM.NachschubProduktion.SelectBoxViewModel),
			["NachschubProduktion.DistributeArtikel"] = typeof(VM.NachschubProduktion.DistributeArtikelViewModel),
			["NachschubProduktion.LagerplatzBestaetigung"] = typeof(VM.NachschubProduktion.LagerplatzBestaetigungViewModel),
		};

		/// <summary>
		/// The model that the workflow has filled before it opens these routes; the other routes get a fresh one.
		/// </summary>
		private static readonly Dictionary<string, Func<IServiceProvider, object>> ModelOfRoute = new Dictionary<string, Func<IServiceProvider, object>>
		{
			["TeilmengenEingabe"] = services => ((VM.Umlagerung.SelectArtikelViewModel)CreateViewModel(services, typeof(VM.Umlagerung.SelectArtikelViewModel))).ArtikelEingabe,
			["EnterSeriennummern"] = services => ((VM.Umlagerung.SelectArtikelViewModel)CreateViewModel(services, typeof(VM.Umlagerung.SelectArtikelViewModel))).ArtikelEingabe,
			["Kommissionierung.TeilmengenAuftragZuschnitt"] = services =>
			{
				// The domain comes from CreateModel, so the IDomainModelFactory builds it the same
				// way as for other routes. Only its request result is filled in by hand.
				var domain = (Domain.IAuftragZuschnittDomain)CreateModel(services, typeof(Domain.IAuftragZuschnittDomain));
				// The request gets a result holding an empty list of measurement units before the
				// page is built from the domain.
				domain.BestandServiceRequest.Result = new ArtikelSubsetStock { MeasurementUnits = new List<ArtikelSubsetMeasurementUnit>() };
				return domain;
			},
			["Info.Artikel"] = services =>
			{
				// This domain gets a new, empty Artikel before the page opens, so the page has an
				// article object to read from.
				var domain = (Domain.Info.IInfoDomain)CreateModel(services, typeof(Domain.Info.IInfoDomain));
				domain.Artikel = new Artikel();
				return domain;
			},
			["Info.LagerPlatz"] = services =>
			{
				// This is the same kind of domain as for Info.Artikel, but filled with an empty
				// storage place instead of an article.
				var domain = (Domain.Info.IInfoDomain)CreateModel(services, typeof(Domain.Info.IInfoDomain));
				domain.Lagerplatz = new WarenLagerPlatz();
				return domain;
			},
			["AutoStore.ContentCapacityChoice"] = services =>
			{
				// This domain is taken straight from the service provider, not built by
				// CreateModel, so the page gets the same instance the provider hands out.
				var domain = services.GetInstance<Domain.IAutoStoreDomain>();
				// The step count is set on the domain's state before the page is built from it.
				domain.AutoStoreState.ContentCapacitySteps = 4;
				return domain;
			},
		};

		/// <summary>
		/// Every route App.RegisterPages maps opens as the navigation service opens it (the page created through the
		/// service provider, then given its view model), without a XAML error or a missing resource.
		/// </summary>
		[Fact]
		public void EveryRegisteredRouteOpensItsPage()
		{
			// Each run gets a fresh temporary folder, so settings saved by earlier runs cannot
			// change what the pages show.
			var data = Directory.CreateTempSubdirectory("app-tests-");
			Environment.SetEnvironmentVariable("ANDROID_STANDIN_DATA", data.FullName);
			// The main looper is prepared before MainApplication and MainActivity, because they
			// are created on this thread as Android's main thread.
			Looper.PrepareMainLooper();
			// The application is constructed with a zero handle and DoNotTransfer, and OnCreate is
			// called on it directly.
			new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
			var activity = new MainActivity();
			// The activity's create, start and resume steps run in the order Android runs them.
			// After them, Application.Current holds the app.
			activity.PerformCreate(null);
			activity.PerformStart();
			activity.PerformResume();

			// If Application.Current is not the WMS app, this cast throws and the test ends before
			// any route is tried.
			var app = (WmsApp)Application.Current;
			var services = app.GetServiceProvider();
			// RouteList only records the keys. A key registered twice is recorded twice, so it is
			// opened twice.
			var routes = new RouteList();
			app.RegisterPages(routes);
			var navigation = services.GetInstance<INavigationService>();
			var failures = new List<string>();
			foreach (var key in routes.Keys)
			{
				// viewModel stays null until a view model has been made. The catch block uses this
				// to tell a view model failure from a page failure.
				BaseViewModel viewModel = null;
				try
				{
					// The ModelOfRoute delegate runs inside the try block, so a failure while
					// filling the model counts against this route and is marked "(view model)".
					viewModel = CreateViewModel(services, ViewModelOfRoute[key], ModelOfRoute.TryGetValue(key, out var model) ? model(services) : null);
					// GetPageByKey builds the page and gives it the view model. Walking its
					// templates then surfaces XAML errors in item and header views as exceptions
					// here.
					CreateTemplates((Element)navigation.GetPageByKey(key, viewModel));
				}
				catch (Exception ex)
				{
					var error = ex;
					// Reflection calls wrap the real exception in TargetInvocationException.
					// Unwrapping every layer lets the report name the exception the page or view
					// model threw.
					while (error is System.Reflection.TargetInvocationException)
					{
						error = error.InnerException;
					}

					// For example, a page with a broken template gives "Info.Image:
					// XamlParseException: ...". A key missing from ViewModelOfRoute gives
					// "ScanPage (view model): KeyNotFoundException: ...".
					failures.Add(key + (viewModel == null ? " (view model): " : ": ") + error.GetType().Name + ": " + error.Message);
				}
			}

			// The folder is deleted before the assertion, so a run with failures still removes it.
			data.Delete(true);
			// All failures are reported together, one route per line.
			Assert.True(failures.Count == 0, string.Join("\n", failures));
		}

		/// <summary>
		/// As the controllers do: the view model through the IViewModelFactory, handed the model its constructor takes
		/// beside the registered services.
		/// </summary>
		private static BaseViewModel CreateViewModel(IServiceProvider services, Type viewModelType, object model = null)
		{
			// The model type is the first parameter type of the view model's first constructor
			// that the service provider reports as not registered. IsRegistered is generic, so it
			// is invoked through reflection. For example, with constructor parameters
			// (INavigationService, IInfoDomain) and only the first one registered, the model type
			// is IInfoDomain. If every parameter is registered, no model is passed.
			var modelType = viewModelType.GetConstructors().First().GetParameters().Select(p => p.ParameterType)
				.FirstOrDefault(t => !(bool)typeof(IServiceProvider).GetMethod(nameof(IServiceProvider.IsRegistered)).MakeGenericMethod(t).Invoke(services, null));
			// This picks the one-argument overload of CreateViewModel by its name and parameter
			// count. Single throws unless exactly one overload matches.
			var create = typeof(IViewModelFactory).GetMethods().Single(m => m.Name == nameof(IViewModelFactory.CreateViewModel) && m.GetParameters().Length == 1);
			// A model handed in by the caller takes precedence. Without one, a model is built for
			// the found model type; with no model type either, null is passed.
			return (BaseViewModel)create.MakeGenericMethod(viewModelType)
				.Invoke(services.GetInstance<IViewModelFactory>(), new[] { model ?? (modelType == null ? null : CreateModel(services, modelType)) });
		}

		/// <summary>
		/// A domain model of the given type made by the IDomainModelFactory, or else a plain data object.
		/// </summary>
		private static object CreateModel(IServiceProvider services, Type modelType)
		{
			// The method searches the model type's assembly and the domain assembly for concrete,
			// non-generic classes that implement IDomainModel and can be assigned to the model
			// type. OrderBy sorts false before true, so a class whose name with "I" in front
			// matches the interface comes first. For example, InfoDomain comes first for
			// IInfoDomain, and any other matches keep their order.
			var domainType = modelType.Assembly.GetTypes().Concat(typeof(Domain.Info.InfoDomain).Assembly.GetTypes()).Where(t => typeof(IDomainModel).IsAssignableFrom(t)
				&& modelType.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters).OrderBy(t => "I" + t.Name != modelType.Name).FirstOrDefault();
			// A found domain class is made by the factory's parameterless CreateDomainModel call.
			// Otherwise a type with a public parameterless constructor is created directly.
			// Anything else yields null, and the view model then receives a null model.
			return domainType != null
				? typeof(IDomainModelFactory).GetMethod(nameof(IDomainModelFactory.CreateDomainModel)).MakeGenericMethod(domainType).Invoke(services.GetInstance<IDomainModelFactory>(), null)
				: modelType.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(modelType) : null;
		}

		/// <summary>
		/// The item and header templates of the page's views, which the page itself only builds once a list shows items.
		/// </summary>
		private static void CreateTemplates(Element element)
		{
			// Only properties whose declared type is exactly DataTemplate and that are not
			// indexers are read, since an indexer cannot be read without arguments.
			foreach (var property in element.GetType().GetProperties().Where(p => p.PropertyType == typeof(DataTemplate) && p.GetIndexParameters().Length == 0))
			{
				// Selectors are skipped, because the template they return depends on an item, and
				// no items exist here.
				if (property.GetValue(element) is DataTemplate template && !(template is DataTemplateSelector))
				{
					// The created content is thrown away. Only the exception from building it
					// matters, and templates nested inside that content are not walked.
					template.CreateContent();
				}
			}

			// The recursion follows the logical children depth first, so templates on nested views
			// are built as well as those on the page itself.
			foreach (var child in ((IElementController)element).LogicalChildren)
			{
				CreateTemplates(child);
			}
		}

		/// <summary>
		/// This page mapper stands in for the real one: it keeps each key in registration order and
		/// ignores the container type.
		/// </summary>
		private sealed class RouteList : IPageMapper
		{
			public List<string> Keys { get; } = new List<string>();

			public void RegisterPage(string pageKey, Type containerType)
			{
				Keys.Add(pageKey);
			}
		}
	}
}
