/*
 * Books stock through the offline backend's service requests, then reads it back from the place's
 * article list. Each test starts its own FakeModeClient, optionally with a user setting, and takes
 * a place and an article from the demo data. It fills a request obtained from the client, runs it,
 * and inspects Result or the stock. Refusals arrive as ForbiddenContentException, while a warning
 * comes either as that exception's Index or as an error in a move's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Minusbuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Plusbuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;
using Xunit;

namespace ClientLib.Tests
{
	/// <summary>
	/// Bookings of the offline backend (server address "Fake") change the stock of the places they
	/// name. Every step goes through the service requests the workflows' view models use.
	/// The demo data holds 2 Crosstrainer on place "22"; "A.01.21" starts empty.
	/// </summary>
	public class FakeBackendBookingTests
	{
		/// <summary>
		/// Article number of the demo article stocked on place 22.
		/// </summary>
		private const string Crosstrainer = "01-02-08";
		private const string IsotonicDrink = "AR2016047-MHD-VAR"; // best-before and batch article

		[Fact]
		public async Task PlusbuchungAddsTheQuantityToThePlace()
		{
			using var app = await FakeModeClient.StartAsync();
			var platz = await app.PlaceAsync("A.01.21");
			var artikel = await app.ArticleAsync(Crosstrainer);

			// The empty place plus 3 gives 3, both in the booking answer and in the place's list.
			var booking = await PlusbuchungAsync(app, platz, artikel, 3);

			Assert.Equal(3m, booking.MengeAktuell);
			Assert.Equal(3m, await StockAsync(app, platz, artikel));
		}

		[Fact]
		public async Task MinusbuchungTakesTheQuantityOffThePlace()
		{
			using var app = await FakeModeClient.StartAsync();
			var platz = await app.PlaceAsync("22");
			var artikel = await app.ArticleAsync(Crosstrainer);

			var request = app.Get<IMinusbuchungServiceRequest>();
			request.LagerPlatz = platz;
			// Taking 1 off the 2 on place 22 leaves 1.
			request.WarenBuchung = Booking(artikel, 1);
			await app.RunAsync(request);

			Assert.Equal(1m, request.Result.MengeAktuell);
			Assert.Equal(1m, await StockAsync(app, platz, artikel));
		}

		[Fact]
		public async Task MinusbuchungOfAnArticleNotOnThePlaceIsRefused()
		{
			using var app = await FakeModeClient.StartAsync();
			var platz = await app.PlaceAsync("A.01.21");
			var artikel = await app.ArticleAsync(Crosstrainer);

			var request = app.Get<IMinusbuchungServiceRequest>();
			request.LagerPlatz = platz;
			request.WarenBuchung = Booking(artikel, 1);

			// The empty place has no such article, so taking one off is refused.
			await Assert.ThrowsAsync<ForbiddenContentException>(() => app.RunAsync(request));
		}

		[Fact]
		public async Task UmlagerungMovesTheQuantityFromSourceToTarget()
		{
			using var app = await FakeModeClient.StartAsync();
			var quelle = await app.PlaceAsync("22");
			var ziel = await app.PlaceAsync("A.01.21");
			var artikel = await app.ArticleAsync(Crosstrainer);

			var request = app.Get<IUmlagerungServiceRequest>();
			request.QuellplatzKey = quelle.Key;
			request.Zielplatz = ziel;
			// The article info of a single booking is reused as the only line of the collective
			// booking.
			request.SammelWarenBuchung = new SammelWarenBuchung { Artikel = new List<WarenBuchungArtikelInfoWithArtikelKey> { Booking(artikel, 1).ArtikelInfo } };
			await app.RunAsync(request);

			// The 2 on place 22 are split into 1 left behind and 1 on the previously empty target.
			Assert.Equal(1m, await StockAsync(app, quelle, artikel));
			Assert.Equal(1m, await StockAsync(app, ziel, artikel));
		}

		[Fact]
		public async Task PlusbuchungWithAnExpiredBestBeforeDateIsRefused()
		{
			using var app = await FakeModeClient.StartAsync();
			var platz = await app.PlaceAsync("A.01.21");
			var artikel = await app.ArticleAsync(IsotonicDrink);

			// A best-before date of yesterday is refused, and the stock stays at zero.
			var exception = await Assert.ThrowsAsync<ForbiddenContentException>(
				() => PlusbuchungAsync(app, platz, artikel, 1, "L1", DateTime.Today.AddDays(-1)));

			Assert.Equal("MHD überschritten", exception.Message);
			Assert.Equal(0m, await StockAsync(app, platz, artikel));
		}

		/// <summary>
		/// For a user who stores single-kind, a second batch on a place is a warning that stops the
		/// booking; confirming it (IgnoreWarnings) books it.
		/// </summary>
		[Fact]
		public async Task SingleKindPlaceTakesAnotherBatchOnlyWhenTheWarningIsConfirmed()
		{
			// Starts the client for a user who stores single-kind.
			using var app = await FakeModeClient.StartAsync("sortenreinEinlagern");
			var platz = await app.PlaceAsync("A.01.21");
			var artikel = await app.ArticleAsync(IsotonicDrink);
			var mhd = DateTime.Today.AddYears(1);
			// The first batch, L1, goes onto the empty place without a warning.
			await PlusbuchungAsync(app, platz, artikel, 1, "L1", mhd);

			var warning = await Assert.ThrowsAsync<ForbiddenContentException>(() => PlusbuchungAsync(app, platz, artikel, 1, "L2", mhd));
			// The warning is identified by Index, and the refused second batch leaves the stock at
			// 1.
			Assert.Equal("OtherMhdChargeExist", warning.Index);
			Assert.Equal(1m, await StockAsync(app, platz, artikel));

			// The same booking with ignoreWarnings books batch L2: 1 + 1 = 2.
			await PlusbuchungAsync(app, platz, artikel, 1, "L2", mhd, ignoreWarnings: true);
			Assert.Equal(2m, await StockAsync(app, platz, artikel));
		}

		/// <summary>
		/// For a user who stores single-kind, moving 1 of the 2 drinks of a batch off "A.01.21" would leave that
		/// batch on two places: the warning stops the move.
		/// </summary>
		[Fact]
		public async Task SingleKindPartialMoveIsStoppedByTheWarning()
		{
			using var app = await FakeModeClient.StartAsync("sortenreinEinlagern");
			var quelle = await app.PlaceAsync("A.01.21");
			var ziel = await app.PlaceAsync("A.01.23");
			var artikel = await app.ArticleAsync(IsotonicDrink);
			var mhd = DateTime.Today.AddYears(1);
			// Puts 2 of batch L1 on the source, so moving 1 would split the batch.
			await PlusbuchungAsync(app, quelle, artikel, 2, "L1", mhd);

			var request = app.Get<IUmlagerungServiceRequest>();
			request.QuellplatzKey = quelle.Key;
			request.Zielplatz = ziel;
			request.SammelWarenBuchung = new SammelWarenBuchung { Artikel = new List<WarenBuchungArtikelInfoWithArtikelKey> { Booking(artikel, 1, "L1", mhd).ArtikelInfo } };

			// This warning does not throw: it comes back as a single error in Result, and the
			// source keeps both drinks.
			await app.RunAsync(request);

			Assert.Equal("MhdChargeExist", Assert.Single(request.Result.FehlerBeiArtikelEingabe).ErrorRessource);
			Assert.Equal(2m, await StockAsync(app, quelle, artikel));
		}

		/// <summary>
		/// Builds a single booking whose article info carries key, count and optional batch. An
		/// omitted mhd leaves the best-before date at DateTime.MinValue.
		/// </summary>
		private static SingleWarenBuchung Booking(Artikel artikel, decimal stueckzahl, string charge = null, DateTime mhd = default)
		{
			return new SingleWarenBuchung
			{
				ArtikelInfo = new WarenBuchungArtikelInfoWithSeriennummer { Key = artikel.Key, Stueckzahl = stueckzahl, Charge = charge, Mhd = mhd }
			};
		}

		/// <summary>
		/// Fills and runs a plus booking and returns its success result; ignoreWarnings is copied
		/// to the request's IgnoreWarnings.
		/// </summary>
		private static async Task<WarenBuchungSuccessfull> PlusbuchungAsync(FakeModeClient app, WarenLagerPlatz platz, Artikel artikel, decimal stueckzahl,
			string charge = null, DateTime mhd = default, bool ignoreWarnings = false)
		{
			var request = app.Get<IPlusbuchungServiceRequest>();
			request.LagerPlatz = platz;
			request.WarenBuchung = Booking(artikel, stueckzahl, charge, mhd);
			request.IgnoreWarnings = ignoreWarnings;
			await app.RunAsync(request);
			return request.Result;
		}

		/// <summary>The article's quantity in the place's article list; an empty place has none.</summary>
		private static async Task<decimal> StockAsync(FakeModeClient app, WarenLagerPlatz platz, Artikel artikel)
		{
			var request = app.Get<IGetAllArtikelAufWarenLagerPlatzServiceRequest>();
			request.PlatzId = platz.Key;
			try
			{
				await app.RunAsync(request);
			}
			catch (NotFoundException)
			{
				return 0m;
			}
			// Adds up every line of the article, so two batches on one place count together, as in
			// 1 + 1 = 2 in the single-kind test.
			return request.ArtikelList.Where(a => a.Key == artikel.Key).Sum(a => a.MengeAktuell);
		}
	}
}
