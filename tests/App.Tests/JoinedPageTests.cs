using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// Page parts joined to their view models, each walked through the Android host in Fake mode from the login.
	/// </summary>
	public class JoinedPageTests
	{
		private static readonly string[] Login = { "type Serveradresse Fake", "tap Speichern", "type Benutzername admin", "type Passwort pass", "back" };

		/// <summary>
		/// Opening the position section of the picking page lists the pick list's positions: place, then quantity x article.
		/// </summary>
		[Fact]
		public async Task PositionOverviewListsThePositionsOfThePickList()
		{
			var screen = await RunHost("tap Sammelkommissionierung", "tap 4 | Alle", "tap 2");

			Assert.Contains("> tap 2\n== Pickliste 4 ==", screen);
			Assert.Contains("\n15\n2 x 01039922-0001\n15\n1 x AS5130\n15\n1 x 30637\n", screen.Substring(screen.IndexOf("> tap 2", StringComparison.Ordinal)));
		}

		/// <summary>
		/// The barcode row of an article's details has an edit icon; the changed barcode shows at once and finds the
		/// article in a second lookup.
		/// </summary>
		[Fact]
		public async Task ChangedArticleBarcodeShowsInASecondLookup()
		{
			var screen = await RunHost("tap Informationen", "type SearchKeyWordEntry 01-02-08", "tap ChangeArtikelDetailButton",
				"type ValueEntry 4006381333931", "back", "type SearchKeyWordEntry 4006381333931");

			Assert.Contains("- 1234567061278 | EAN\n  [ChangeArtikelDetailButton]\n", screen);
			Assert.Contains("> tap ChangeArtikelDetailButton\n== ChangeArtikelDetail ==", screen);
			var secondLookup = screen.Substring(screen.IndexOf("> type SearchKeyWordEntry 4006381333931", StringComparison.Ordinal));
			Assert.Contains("Crosstrainer\n- 01-02-08 | Artikelnummer\n- 4006381333931 | EAN\n", secondLookup);
		}

		/// <summary>
		/// A step of the dashboard's period stepper is saved: the dashboard counts the new period, also after a new start.
		/// </summary>
		[Fact]
		public async Task DashboardPeriodStepperSavesItsValue()
		{
			var data = Directory.CreateTempSubdirectory("app-tests-");
			var screen = await RunHost(data, "tap Einstellungen", "tap Dashboard", "tap +", "back", "back");
			var restarted = await RunHost(data);
			data.Delete(true);

			Assert.Contains("- Zeitraum | Zeitraum in Tage | 8\n", screen);
			Assert.Contains("Pakete in den letzten 8 Tage\n", screen.Substring(screen.LastIndexOf("== Dashboard ==", StringComparison.Ordinal)));
			Assert.Contains("Pakete in den letzten 8 Tage\n", restarted);
		}

		/// <summary>
		/// The dashboard's period stepper stops at its minimum of one day: seven steps down from seven days leave one.
		/// </summary>
		[Fact]
		public async Task DashboardPeriodStepperStopsAtItsMinimum()
		{
			var screen = await RunHost(new[] { "tap Einstellungen", "tap Dashboard" }.Concat(Enumerable.Repeat("tap Aufträge/-", 7)).Append("back").Append("back").ToArray());

			Assert.Contains("Aufträge in den letzten 1 Tage\n", screen.Substring(screen.LastIndexOf("== Dashboard ==", StringComparison.Ordinal)));
		}

		/// <summary>
		/// Back with the picking page's menu open closes the menu and leaves the page as it is.
		/// </summary>
		[Fact]
		public async Task BackClosesAnOpenMenuAndKeepsThePage()
		{
			var screen = await RunHost("tap Sammelkommissionierung", "tap 4 | Alle", "tap MoreButton", "back");

			Assert.Contains("> back\n== Pickliste 4 ==\n", screen);
		}

		/// <summary>
		/// Runs the host with the data folder (a new one if none); a first start logs in before the commands.
		/// </summary>
		private static Task<string> RunHost(params string[] commands) => AndroidHostRun.Run(Login.Concat(commands).ToArray());

		private static Task<string> RunHost(DirectoryInfo data, params string[] commands) =>
			AndroidHostRun.Run(data, data.GetFileSystemInfos().Length == 0 ? Login.Concat(commands) : commands);
	}
}
