using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.AutoStore;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using CYLATRO.WMS.MobileApp.Service.Requests.Sammelkommissionierung;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using Xunit;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using IGetLagerPlatzForKommissionierungServiceRequest = CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung.IGetLagerPlatzForKommissionierungServiceRequest;

namespace ClientLib.Tests
{
	/// <summary>
	/// The offline backend answers not found where the app expects it, books a stock-taking, grants
	/// the permanent count and serves empty AutoStore bins. The demo data holds 2 Crosstrainer and
	/// 2 Laufband on place "22"; Crosstrainer's default place is "8".
	/// </summary>
	public class FakeBackendNotFoundAndInventurTests
	{
		[Fact]
		public async Task UnknownOrderNumberFindsNoTemplate()
		{
			using var app = await FakeModeClient.StartAsync("autostore");
			var request = app.Get<IGetPicklistenVorlagenServiceRequest>();
			request.BestellNummer = "AU999";

			await Assert.ThrowsAsync<NotFoundException>(() => app.RunAsync(request));
		}

		[Fact]
		public async Task TemplateWithoutOrdersCreatesNoPickList()
		{
			using var app = await FakeModeClient.StartAsync();
			var vorlagen = app.Get<IGetPicklistenVorlagenServiceRequest>();
			await app.RunAsync(vorlagen);
			var create = app.Get<ICreatePicklisteServiceRequest>();
			create.PicklistenVorlageId = vorlagen.ResultList.First(v => v.Name == "Zone20 - Fitness").Key;

			await Assert.ThrowsAsync<NotFoundException>(() => app.RunAsync(create));
		}

		/// <summary>
		/// The Zone10-Parfum list holds two articles, both on "10.01.02": no next place is named.
		/// </summary>
		[Fact]
		public async Task PickListOnOnePlaceNamesNoNextPlace()
		{
			using var app = await FakeModeClient.StartAsync();
			var vorlagen = app.Get<IGetPicklistenVorlagenServiceRequest>();
			await app.RunAsync(vorlagen);
			var create = app.Get<ICreatePicklisteServiceRequest>();
			create.PicklistenVorlageId = vorlagen.ResultList.Single(v => v.Name == "Zone10-Parfum").Key;

			await app.RunAsync(create);

			Assert.Equal(2, create.Result.PicklistenPos.Count);
			Assert.Null(create.Result.NextLagerPlatzName);
		}

		/// <summary>
		/// Pick list "1" is not picked yet: box filling it starts with nothing on the cart to fill.
		/// </summary>
		[Fact]
		public async Task BoxFillingOfAnUnpickedListStartsWithNothingToFill()
		{
			using var app = await FakeModeClient.StartAsync();
			var start = app.Get<IStartBoxenFuellenServiceRequest>();
			start.PicklisteOrBestellNr = "1";

			await app.RunAsync(start);

			Assert.Empty(start.Result.Positionen);
		}

		[Fact]
		public async Task UnknownDefaultPlaceIsNotFoundAndKeepsTheOldDefault()
		{
			using var app = await FakeModeClient.StartAsync();
			var artikel = await app.ArticleAsync("01-02-08");
			var change = app.Get<IChangeVorgabeplatzServiceRequest>();
			change.ArtikelId = artikel.Key;
			change.SetVorgabe("ZZ.99.99");

			await Assert.ThrowsAsync<NotFoundException>(() => app.RunAsync(change));
			var vorgabe = app.Get<IGetVorgabeplatzByArtikelServiceRequest>();
			vorgabe.ArtikelId = artikel.Key;
			await app.RunAsync(vorgabe);
			Assert.Equal("8", vorgabe.Result.LagerPlatzName);
		}

		/// <summary>
		/// "8" becomes the isotonic drink's default too; moving Crosstrainer's default to "22" leaves the drink's.
		/// </summary>
		[Fact]
		public async Task MovingOneDefaultKeepsTheOtherDefaultsOfThePlace()
		{
			using var app = await FakeModeClient.StartAsync();
			var drink = await app.ArticleAsync("AR2016047-MHD-VAR");
			foreach (var (artikel, platz) in new[] { (drink, "8"), (await app.ArticleAsync("01-02-08"), "22") })
			{
				var change = app.Get<IChangeVorgabeplatzServiceRequest>();
				change.ArtikelId = artikel.Key;
				change.SetVorgabe(platz);
				await app.RunAsync(change);
			}

			var vorgabe = app.Get<IGetVorgabeplatzByArtikelServiceRequest>();
			vorgabe.ArtikelId = drink.Key;
			await app.RunAsync(vorgabe);
			Assert.Equal("8", vorgabe.Result.LagerPlatzName);
		}

		/// <summary>Goods in from UKL Sportbedarf (11 open items): the second page of the open items holds none of the first.</summary>
		[Fact]
		public async Task SupplierOpenItemsPageOnWithoutRepeating()
		{
			using var app = await FakeModeClient.StartAsync();
			var lieferanten = app.Get<ILieferantenMitOffenenBestellungenServiceRequest>();
			lieferanten.ArtikelNummern = new string[0];
			await app.RunAsync(lieferanten);
			var positionen = app.Get<IOffenePositionenDesLieferantenServiceRequest>();
			positionen.LieferantId = lieferanten.ResultList.Single(l => l.Firma == "UKL Sportbedarf").Key;
			await app.RunAsync(positionen);
			var ersteSeite = positionen.ResultList.Select(a => a.Nummer).ToList();
			await positionen.AppendAsync();

			var zweiteSeite = positionen.ResultList.Skip(ersteSeite.Count).Select(a => a.Nummer).ToList();
			Assert.NotEmpty(zweiteSeite);
			Assert.Empty(zweiteSeite.Intersect(ersteSeite));
		}

		/// <summary>
		/// 5 Crosstrainer counted on "22" and no Laufband: the booking books 3 in and 2 out.
		/// </summary>
		[Fact]
		public async Task BookedStockTakingLeavesThePlaceWithWhatWasCounted()
		{
			using var app = await FakeModeClient.StartAsync();
			var platz = await app.PlaceAsync("22");
			var crosstrainer = await app.ArticleAsync("01-02-08");
			var create = app.Get<ICreateSingleInventurServiceRequest>();
			create.LagerplatzKey = platz.Key;
			await app.RunAsync(create);
			var id = create.Result.Key;
			var start = app.Get<IStartInventurServiceRequest>();
			start.InventurId = id;
			await app.RunAsync(start);
			var select = app.Get<ISelectLagerPlatzServiceRequest>();
			select.InventurId = id;
			select.LagerPlatzName = platz.Name;
			await app.RunAsync(select);
			var gezaehlt = new ArtikelInventur { MengeAktuell = 5 };
			gezaehlt.AssignValuesFrom(crosstrainer);
			var save = app.Get<ISaveArtikelServiceRequest>();
			save.InventurId = id;
			save.LagerPlatzId = platz.Key;
			save.Done = true;
			save.InventurBuchung = new InventurBuchung { ArtikelList = new List<ArtikelInventur> { gezaehlt } };
			await app.RunAsync(save);
			var counted = app.Get<ISetInventurGezaehltServiceRequest>();
			counted.InventurId = id;
			await app.RunAsync(counted);

			var buche = app.Get<IBucheInventurServiceRequest>();
			buche.InventurId = id;
			await app.RunAsync(buche);

			var artikel = await ArticlesOnPlaceAsync(app, platz.Key);
			Assert.Equal(5m, Assert.Single(artikel, a => a.Key == crosstrainer.Key).MengeAktuell);
			Assert.DoesNotContain(artikel, a => a.Name == "Laufband");
		}

		/// <summary>
		/// A new count of two bins: each bin saved as done lowers the remaining bins, so the last
		/// save reports none left and the count can be concluded.
		/// </summary>
		[Fact]
		public async Task EachDoneBinLowersTheRemainingBins()
		{
			using var app = await FakeModeClient.StartAsync();
			var create = app.Get<ICreateInventurServiceRequest>();
			create.AnzahlPlatz = 2;
			await app.RunAsync(create);
			var id = create.Result.Key;
			var start = app.Get<IStartInventurServiceRequest>();
			start.InventurId = id;
			await app.RunAsync(start);
			var plaetze = app.Get<IGetWarenLagerPlaetzeServiceRequest>();
			plaetze.InventurId = id;
			await app.RunAsync(plaetze);

			var remaining = new List<int>();
			foreach (var platz in plaetze.ResultList.OrderBy(p => p.Name))
			{
				var save = app.Get<ISaveArtikelServiceRequest>();
				save.InventurId = id;
				save.LagerPlatzId = platz.Key;
				save.Done = true;
				save.InventurBuchung = new InventurBuchung { ArtikelList = new List<ArtikelInventur>() };
				await app.RunAsync(save);
				remaining.Add(save.Result.VerbliebenePlaetze);
			}

			Assert.Equal(new[] { 1, 0 }, remaining);
		}

		/// <summary>
		/// With every count booked (and so removed), a new count is still created.
		/// </summary>
		[Fact]
		public async Task CountIsCreatedWhenAllCountsAreBooked()
		{
			using var app = await FakeModeClient.StartAsync();
			var inventuren = app.Get<IGetInventurenServiceRequest>();
			await app.RunAsync(inventuren);
			foreach (var inventur in inventuren.ResultList.ToList())
			{
				var buche = app.Get<IBucheInventurServiceRequest>();
				buche.InventurId = inventur.Key;
				await app.RunAsync(buche);
			}

			var create = app.Get<ICreateInventurServiceRequest>();
			await app.RunAsync(create);

			Assert.Equal(1, create.Result.Key);
		}

		[Fact]
		public async Task PermanentCountUserMayBookThePermanentCount()
		{
			using var app = await FakeModeClient.StartAsync("laufendeInventur");
			var login = app.Get<ILoginServiceRequest>();
			login.Username = "laufendeInventur";
			login.Passwort = "pass";
			await app.RunAsync(login);

			Assert.Contains(MobileRechtKey.PermanentInventur, login.Result.BenutzerRechte);
		}

		/// <summary>
		/// The permanent-count user picks 1 of the 3 Nougat bars on "16" and takes the missing ones from
		/// the other places offered: the pick is booked, and "16", left without open positions, is to be counted.
		/// </summary>
		[Fact]
		public async Task PermanentCountUserTakesTheShortfallFromAnotherPlace()
		{
			using var app = await FakeModeClient.StartAsync("laufendeInventur");
			var vorlagen = app.Get<IGetPicklistenVorlagenServiceRequest>();
			await app.RunAsync(vorlagen);
			var create = app.Get<ICreatePicklisteServiceRequest>();
			create.PicklistenVorlageId = vorlagen.ResultList.Single(v => v.Name == "Nachschub für Produktion").Key;
			await app.RunAsync(create);
			var position = create.Result.PicklistenPos.First();
			var andere = app.Get<IGetLagerPlatzForKommissionierungServiceRequest>();
			andere.PicklistenPosId = position.Key;
			await app.RunAsync(andere);
			var pick = app.Get<IPickArtikelServiceRequest>();
			pick.PicklistenId = create.Result.PicklisteKey;
			pick.PicklistenSortOptions = new PicklistenSortOptions();
			pick.ArtikelInfo = new PickArtikelInfo(position.Key)
			{
				Key = position.Artikel.Key, ArtikelNummer = position.Artikel.Nummer, Stueckzahl = 1,
				FehlmengenHandling = PickArtikelFehlmengenHandling.NeuReservierenListe,
				WarenLagerPlatzList = andere.ResultList.Cast<WarenLagerPlatz>().ToList(),
			};

			await app.RunAsync(pick);

			Assert.Equal(position.WarenLagerPlatzKey, pick.Result.InventurCreated);
		}

		/// <summary>
		/// Bins 1 to 4 hold stock; two ports asking for an empty bin get two different empty ones.
		/// </summary>
		[Fact]
		public async Task EmptyBinRequestsServeDistinctEmptyBins()
		{
			using var app = await FakeModeClient.StartAsync("autostore");
			var bins = new List<int>();
			for (var portId = 1; portId <= 2; portId++)
			{
				var request = app.Get<IRequestAutoStoreBinServiceRequest>();
				request.PortId = portId;
				await app.RunAsync(request);
				var bin = request.Result.Bin;
				Assert.Empty(await ArticlesOnPlaceAsync(app, bin.WarenLagerPlatz.Key));
				bins.Add(bin.BinId);
			}

			Assert.NotEqual(bins[0], bins[1]);
		}

		/// <summary>The place's article list as Info shows it; an empty place has none.</summary>
		private static async Task<List<ArtikelAufPlatzMitMhdChargen>> ArticlesOnPlaceAsync(FakeModeClient app, int platzKey)
		{
			var request = app.Get<IGetAllArtikelAufWarenLagerPlatzServiceRequest>();
			request.PlatzId = platzKey;
			try
			{
				await app.RunAsync(request);
			}
			catch (NotFoundException)
			{
				return new List<ArtikelAufPlatzMitMhdChargen>();
			}
			return request.ArtikelList.ToList();
		}
	}
}
