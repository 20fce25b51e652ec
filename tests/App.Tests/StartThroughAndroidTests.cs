using System;
using System.Threading.Tasks;
using Xunit;

namespace App.Tests
{
	public class StartThroughAndroidTests
	{
		/// <summary>
		/// Started as Android starts it (the host: MainApplication, MainActivity, main looper), the app in Fake mode
		/// saves the server, logs in to the dashboard, opens the menu with its workflows, and a menu entry opens the
		/// first page of its workflow; the settings, opened from the menu, show in its place.
		/// </summary>
		[Fact]
		public async Task FakeModeLogsInToTheMenuAndOpensAWorkflow()
		{
			var screen = await AndroidHostRun.Run(new[]
			{
				"type Serveradresse Fake",
				"tap Speichern",
				"type Benutzername admin",
				"type Passwort pass",
				"back",
				"tap Umlagerung",
				"back",
				"tap Einstellungen"
			});
			Assert.Contains("> type Passwort pass\n== Dashboard ==", screen);
			Assert.Contains("> back\n== Menü ==", screen);
			var menu = screen.Substring(screen.IndexOf("> back\n== Menü ==", StringComparison.Ordinal));
			foreach (var entry in new[] { "Wareneingang", "Einlagerung", "Umlagerung", "Inventur", "Sammelkommissionierung", "Einstellungen", "Abmelden" })
			{
				Assert.Contains("\n" + entry + "\n", menu);
			}

			Assert.Contains("> tap Umlagerung\n== Umlagerung – Quellplatz ==", menu);
			Assert.Contains("> tap Einstellungen\n== Einstellungen ==", menu);
		}
	}
}
