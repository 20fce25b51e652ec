using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;
using CYLATRO.WMS.MobileApp.ViewModel.Info.Pages;
using CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion;
using CYLATRO.WMS.MobileApp.ViewModel.Startup;
using CYLATRO.WMS.MobileApp.ViewModel.Umlagerung;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using Xunit;
using IApplicationController = CYLATRO.WMS.MobileApp.Core.IApplicationController;
using SammelSelectPicklisteViewModel = CYLATRO.WMS.MobileApp.ViewModel.Sammelkommissionierung.SelectPicklisteViewModel;
using TeilmengenEingabeViewModel = CYLATRO.WMS.MobileApp.ViewModel.Generic.TeilmengenEingabeViewModel;
using ArtikelSubsetStockViewModel = CYLATRO.WMS.MobileApp.ViewModel.Generic.ArtikelSubsetStockViewModel;
using WareneingangArtikelViewModel = CYLATRO.WMS.MobileApp.ViewModel.Wareneingang.SelectArtikelViewModel;

namespace ClientLib.Tests
{
	/// <summary>
	/// Workflows walked as a user does, through the app's controllers and view models in Fake mode (see
	/// <see cref="FakeModeScreen"/>). The demo data holds 2 Crosstrainer on place "22"; "A.01.21" starts empty.
	/// </summary>
	public class WorkflowSlipsTests
	{
		private const string Crosstrainer = "01-02-08";
		private const string BmxRad = "0123456703926";

		/// <summary>
		/// Back on the login page right after the first start: the server is known, so the server page gives way to
		/// a new login page, which shows its view model.
		/// </summary>
		[Fact]
		public void BackOnTheLoginPageAfterTheFirstStartShowsTheLoginAgain()
		{
			using var app = FakeModeScreen.Start();
			app.Shown<EnterMobileServerViewModel>();
			var startup = (StartupController)app.Get<INavigationService>().GetCurrentProcessController();
			app.Post(() =>
			{
				startup.CurrentStartup.MobileServerInProcess = new MobileServer { Name = "Demo", Url = MobileServer.FakeUrl };
				startup.CurrentStartup.SaveMobileServerInProcess();
			});
			var login = app.Shown<LoginViewModel>();

			app.Post(() => app.Get<IApplicationController>().HandleBackButtonPressed());

			app.Until(() => app.Top.CoreViewModel is LoginViewModel again && again != login && again.HasAppearance);
			Assert.Same(app.Top.CoreViewModel, app.Get<INavigationService>().GetCurrentViewModel());
		}

		/// <summary>A required comment that is missing stops the move and puts the focus on the page's comment.</summary>
		[Fact]
		public void UmlagerungWithoutTheRequiredCommentFocusesTheComment()
		{
			using var app = FakeModeScreen.Start("kommentarPflicht");
			var ziel = ToTargetPlace(app);
			var focus = new FocusRecorder();
			ziel.RegisterControl(focus);

			app.Scan("A.01.21");

			app.Until(() => focus.Identifier != null);
			Assert.Equal("Comment", focus.Identifier);
			Assert.Null(ziel.Domain.ZielLagerPlatz);
		}

		/// <summary>After a move the source-place page shows again, empty for the next move.</summary>
		[Fact]
		public void UmlagerungBookedReturnsToAnEmptySourcePlace()
		{
			using var app = FakeModeScreen.Start("admin");
			ToTargetPlace(app);

			app.Scan("A.01.21");

			Assert.Equal(string.Empty, app.Shown<SelectQuellLagerPlatzViewModel>().ArtikelOrLagerPlatz);
		}

		/// <summary>
		/// Goods in from Milch Heinrich, 5 Milchkännchen entered on the place page with 3 open: nothing is booked
		/// while the over-delivery is asked; confirmed, the 5 are booked; cancelled, nothing is.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void OverDeliveryFromThePlacePageIsBookedOnlyWhenConfirmed(bool confirm)
		{
			using var app = FakeModeScreen.Start("bestaetigen");
			app.Post(() => app.Get<IApplicationController>().NavigateToWareneingang());
			var auswahl = app.Shown<SelectBestellungOrLieferantViewModel>();
			app.Scan("MI0002");
			app.Post(() => auswahl.ModeIndex = (int)BestellungOrLieferantDomainMode.Lieferant);
			app.Until(() => auswahl.LieferantenViewModel.Items.Count > 0);
			app.Post(() =>
			{
				auswahl.LieferantenViewModel.SelectedItem = auswahl.LieferantenViewModel.Items.Single(l => l.Lieferant.Firma == "Milch Heinrich");
				auswahl.ContinueCommand.Execute(null);
			});
			app.Shown<WareneingangArtikelViewModel>();
			app.Scan("MI0002");
			var platz = app.Shown<SelectLagerPlatzViewModel>();
			app.Post(() => platz.MengenEingabeViewModel.Menge = 5);

			app.Scan("A.01.21");

			app.Until(() => app.Alert != null);
			var einlagerung = platz.Wareneingang.EinlagerungServiceRequest;
			Assert.Null(einlagerung.Einlagerung);
			app.Alert(confirm);
			if (confirm)
			{
				app.Shown<WareneingangArtikelViewModel>();
				Assert.Equal(5m, einlagerung.Einlagerung.Artikel.Single().Stueckzahl);
			}
			else
			{
				app.Until(() => app.Alert == null);
				Assert.Null(einlagerung.Einlagerung);
				Assert.Same(platz, app.Top.CoreViewModel);
			}
		}

		/// <summary>Goods in: back from the article page and on again, the delivery note entered stays the receipt's.</summary>
		[Fact]
		public void DeliveryNoteStaysAfterGoingBackFromTheArticlePage()
		{
			using var app = FakeModeScreen.Start("admin");
			app.Post(() => app.Get<IApplicationController>().NavigateToWareneingang());
			var auswahl = app.Shown<SelectBestellungOrLieferantViewModel>();
			app.Scan("MI0002");
			app.Post(() => auswahl.ModeIndex = (int)BestellungOrLieferantDomainMode.Lieferant);
			app.Until(() => auswahl.LieferantenViewModel.Items.Count > 0);
			app.Post(() =>
			{
				auswahl.Lieferschein = "LS-4711";
				auswahl.LieferantenViewModel.SelectedItem = auswahl.LieferantenViewModel.Items.Single(l => l.Lieferant.Firma == "Milch Heinrich");
				auswahl.ContinueCommand.Execute(null);
			});
			app.Shown<WareneingangArtikelViewModel>();
			app.Post(() => app.Get<IApplicationController>().HandleBackButtonPressed());
			app.Until(() => ReferenceEquals(app.Top.CoreViewModel, auswahl) && auswahl.HasAppearance);

			app.Post(() => auswahl.ContinueCommand.Execute(null));

			app.Shown<WareneingangArtikelViewModel>();
			Assert.Equal("LS-4711", auswahl.Wareneingang.Lieferschein);
		}

		/// <summary>
		/// Info, second lookup of an article whose default is an area: the default arrives before the areas, as on
		/// the device, and the area picker shows it once the areas are there.
		/// </summary>
		[Fact]
		public void DefaultAreaShowsWhenTheAreasArriveAfterTheDefault()
		{
			using var app = FakeModeScreen.Start("admin");
			app.Post(() => app.Get<IApplicationController>().NavigateToInformationenStartPage());
			app.Shown<SearchViewModel>();
			app.Scan(Crosstrainer);
			var artikel = app.Shown<ArtikelViewModel>();
			app.Post(() => artikel.ArtikelInfoViews.SelectedAdditionalInfoView = artikel.ArtikelVorgabe);
			app.Until(() => artikel.ArtikelVorgabe.LagerPlatzBereiche.Count > 0);
			var zone = artikel.ArtikelVorgabe.LagerPlatzBereiche.Single(b => b.WarenLagerBereich.Kuerzel == "Zone 10").WarenLagerBereich;
			app.Post(() => artikel.ArtikelVorgabe.LagerPlatzBereich = artikel.ArtikelVorgabe.LagerPlatzBereiche.Single(b => b.WarenLagerBereich == zone));
			app.Until(() => artikel.ArtikelVorgabe.VorgabeFromGetRequest?.LagerBereich?.Key == zone.Key);
			app.Post(() => app.Get<IApplicationController>().HandleBackButtonPressed());
			app.Shown<SearchViewModel>();
			app.Scan(Crosstrainer);
			var again = app.Shown<ArtikelViewModel>();
			app.Post(again.GetVorgabeplatzByArtikelServiceRequest.Refresh);
			app.Until(() => again.GetVorgabeplatzByArtikelServiceRequest.RequestStatus == ServiceRequestStatus.Loaded);

			app.Post(() => again.ArtikelInfoViews.SelectedAdditionalInfoView = again.ArtikelVorgabe);

			app.Until(() => again.ArtikelVorgabe.LagerPlatzBereiche.Count > 0);
			Assert.Equal(zone.Key, again.ArtikelVorgabe.LagerPlatzBereich?.WarenLagerBereich.Key);
		}

		/// <summary>
		/// Nachschub Produktion by pick list: an area of a pick list (not a cart) goes to the distribution of its articles,
		/// and the BMX-Rad, not picked yet, is moved from its storage place to the production place confirmed for it.
		/// </summary>
		[Fact]
		public async Task UnpickedPositionIsMovedFromItsStoragePlace()
		{
			using var app = FakeModeScreen.Start("admin");
			var vorlagen = app.Get<IGetPicklistenVorlagenServiceRequest>();
			await vorlagen.RefreshAsync();
			var create = app.Get<ICreatePicklisteServiceRequest>();
			create.PicklistenVorlageId = vorlagen.ResultList.Single(v => v.Name == "Nachschub für Produktion").Key;
			await create.RefreshAsync();
			app.Post(() => app.Get<IApplicationController>().NavigateToNachschubProduktion());
			app.Shown<SelectPicklisteViewModel>();
			app.Scan(create.Result.PicklisteNr);
			var bereiche = app.Shown<SelectBereichViewModel>().BereichViewModel;
			app.Until(() => bereiche.Items.Count > 0);
			app.Post(() => bereiche.SelectedItem = bereiche.Items.Single(b => b.DefinedModel.Name == "Produktionsbereich"));
			var verteilen = app.Shown<DistributeArtikelViewModel>().Domain;
			app.Until(() => verteilen.Positionen != null);
			app.Scan(BmxRad);
			app.Until(() => verteilen.BuchungArtikel != null);
			var position = verteilen.BuchungArtikel.Artikel;

			app.Post(() => verteilen.LagerplatzBestaetigt("AP-02"));

			app.Until(() => verteilen.BuchungArtikel == null);
			Assert.Equal(1m, verteilen.Positionen.Single(p => p.PositionKey == position.PositionKey).AnzahlZielplatz);
			var quelle = app.Get<IGetAllArtikelAufWarenLagerPlatzServiceRequest>();
			quelle.PlatzId = position.WarenLagerPlatzKey;
			await quelle.RefreshAsync();
			Assert.DoesNotContain(quelle.ArtikelList, a => a.Key == position.Key);
		}

		/// <summary>
		/// Bluetooth becomes available while the menu is built: its icon and its button both show.
		/// </summary>
		[Fact]
		public void BluetoothButtonShowsWithItsIcon()
		{
			using var app = FakeModeScreen.Start("admin");
			var menu = app.Get<IApplicationController>().MenuViewModel;
			var buttonChanged = false;
			menu.PropertyChanged += (s, e) => buttonChanged |= e.PropertyName == nameof(menu.IsBluetoothButtonVisible);

			app.Post(() => app.Get<IBluetoothService>().BluetoothState = BluetoothService.ServiceBluetoothState.Disabled);

			app.Until(() => menu.BluetoothIconStateResource == "Menu.bluetooth_disabled-24px");
			Assert.True(buttonChanged && menu.IsBluetoothButtonVisible);
		}

		/// <summary>
		/// Sammelkommissionierung: an order number that no pick list holds offers the templates to create one from,
		/// with a cancel button.
		/// </summary>
		[Fact]
		public void OrderNumberScanOffersTheTemplates()
		{
			using var app = FakeModeScreen.Start("admin");
			app.Post(() => app.Get<IApplicationController>().NavigateToSammelkommissionierung());
			app.Shown<SammelSelectPicklisteViewModel>();

			app.Scan("AU201003245");

			app.Until(() => app.ActionSheet != null);
			Assert.Equal(new[] { "Nachschub für Produktion", "Abbrechen" }, app.ActionSheet.TakeLast(2));
		}

		/// <summary>Info, a subset article on a place: its actions are offered, with a cancel button.</summary>
		[Fact]
		public void SubsetArticleOnAPlaceOffersItsActions()
		{
			using var app = FakeModeScreen.Start("admin");
			app.Post(() => app.Get<IApplicationController>().NavigateToInformationenStartPage());
			var suche = app.Shown<SearchViewModel>();
			app.Post(() => suche.SelectedSearchType = suche.SearchTypes.Single(t => t.EnumValue == SearchTypeId.Lagerplatz));
			app.Scan("A.01.22");
			var artikel = app.Shown<LagerPlatzPageViewModel>().LagerPlatzViewModel.ArtikelListViewModel;
			app.Until(() => artikel.Items.Count > 0);

			app.Post(() => artikel.SelectedItem = artikel.Items.First(a => a.DefinedModel.Name == "Geschenkpapier"));

			app.Until(() => app.ActionSheet != null);
			Assert.Equal("Abbrechen", app.ActionSheet.Last());
		}

		/// <summary>
		/// Info, the stock of the Geschenkpapier on "A.01.22" for a cut: a row switched from cm to m and left empty
		/// is sent with its stock value in the stock's unit, cm, not in m.
		/// </summary>
		[Fact]
		public void StockRowSwitchedToAnotherUnitIsSentInTheStocksUnit()
		{
			using var app = FakeModeScreen.Start("admin");
			app.Post(() => app.Get<IApplicationController>().NavigateToInformationenStartPage());
			var suche = app.Shown<SearchViewModel>();
			app.Post(() => suche.SelectedSearchType = suche.SearchTypes.Single(t => t.EnumValue == SearchTypeId.Lagerplatz));
			app.Scan("A.01.22");
			var platz = app.Shown<LagerPlatzPageViewModel>().LagerPlatzViewModel;
			app.Until(() => platz.ArtikelListViewModel.Items.Count > 0 && platz.GetLagerPlatzById.Result != null);
			var papier = platz.ArtikelListViewModel.Items.First(a => a.DefinedModel.Name == "Geschenkpapier").DefinedModel;
			var bestand = app.Get<IViewModelFactory>().CreateViewModel<ArtikelSubsetStockViewModel>();
			bestand.BestandServiceRequest.ArtikelId = papier.Key;
			bestand.BestandServiceRequest.LagerPlatzId = platz.GetLagerPlatzById.Result.Key;
			bestand.BestandServiceRequest.TeilmengenNummer = papier.SubsetNumber;
			app.Post(bestand.BestandServiceRequest.Refresh);
			app.Until(() => bestand.Items.Count > 0);
			var zeile = bestand.Items.First();
			var wert = zeile.StockValue.Value;

			app.Post(() => zeile.SelectedMeasurementUnit = zeile.MeasurementUnits.Single(u => u.MeasurementUnit.UnitCode == "m"));

			app.Until(() => zeile.SelectedMeasurementUnit.MeasurementUnit.UnitCode == "m");
			var gesendet = bestand.GenerateSubsetValues().First();
			Assert.Equal(wert, gesendet.Value);
			Assert.Equal(bestand.BestandServiceRequest.Result.MeasurementUnitKey, gesendet.MeasurementUnitKey);
		}

		/// <summary>
		/// The subset input of the Geschenkpapier reopened, as a cut piece's Bearbeiten opens it for the order's cutting,
		/// with a length entered earlier as 2 dm: the row shows 2 in dm, not a value rescaled from the definition's unit, cm.
		/// </summary>
		[Fact]
		public void SubsetInputReopenedInAnotherUnitShowsTheEnteredValue()
		{
			using var app = FakeModeScreen.Start("admin");
			var suche = app.Get<IFindArtikelByKeywordServiceListRequest>();
			suche.SearchKeyword = "AR202008117";
			app.Post(suche.Refresh);
			app.Until(() => suche.ArtikelList.Count > 0);
			var zuschnitt = app.Get<IDomainModelFactory>().CreateDomainModel<AuftragZuschnittDomain>();
			var eingabe = app.Get<IViewModelFactory>().CreateViewModel<TeilmengenEingabeViewModel>(zuschnitt).DefinitionViewModel;
			eingabe.DefinitionServiceRequest.ArtikelId = suche.ArtikelList.Single(a => a.Nummer == "AR202008117").Key;
			const int laenge = 2, dezimeter = 4;
			eingabe.SelectedSubsetValues = new List<ArtikelSubsetValue> { new ArtikelSubsetValue { DimensionKey = laenge, Value = 2, MeasurementUnitKey = dezimeter } };

			app.Post(eingabe.DefinitionServiceRequest.Refresh);

			app.Until(() => eingabe.Items.Count > 0);
			var zeile = eingabe.Items.Single(i => i.GroundValue.DimensionKey == laenge);
			Assert.Equal(dezimeter, zeile.SelectedMeasurementUnit.MeasurementUnit.Key);
			Assert.Equal(2, zeile.MengenEingabeViewModel.Menge);
		}

		/// <summary>Umlagerung from place "22": the Crosstrainer is scanned and the target-place page shows.</summary>
		private static SelectZielLagerPlatzForArtikelListViewModel ToTargetPlace(FakeModeScreen app)
		{
			app.Post(() => app.Get<IApplicationController>().NavigateToUmlagerung());
			app.Shown<SelectQuellLagerPlatzViewModel>();
			app.Scan("22");
			app.Shown<CYLATRO.WMS.MobileApp.ViewModel.Umlagerung.SelectArtikelViewModel>();
			app.Scan(Crosstrainer);
			return app.Shown<SelectZielLagerPlatzForArtikelListViewModel>();
		}

		/// <summary>A control of the page that takes the focus asked of it, as the page's entries do.</summary>
		private sealed class FocusRecorder : IViewModelControl
		{
			public string Identifier { get; private set; }

			public bool SetFocus(string identifier)
			{
				Identifier = identifier;
				return true;
			}

			public bool RemoveFocus(string identifier) => true;
			public bool HasFocus() => Identifier != null;
			public string GetFocusIdentifier() => Identifier;
		}
	}
}
