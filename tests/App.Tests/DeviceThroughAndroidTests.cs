using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace App.Tests
{
	/// <summary>What a device lets a user do, through the Android host in Fake mode.</summary>
	public class DeviceThroughAndroidTests
	{
		/// <summary>
		/// A settings file sent to the app is imported when the activity starts with it; a link of the app's scheme opens
		/// its page.
		/// </summary>
		[Fact]
		public async Task IntentsStartTheActivity()
		{
			var file = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N") + ".cylatro");
			File.WriteAllText(file, Convert.ToBase64String("{\"MobileServers\":[{\"Name\":\"Lager Nord\",\"Url\":\"Fake\"}]}"u8.ToArray()));
			var sent = await Run("C.UTF-8", file);
			File.Delete(file);
			Assert.StartsWith("toast: Die Einstellungen wurden importiert.\n== Anmelden ==\n[picker] Server: Lager Nord (Fake)", sent);

			var link = await Run("C.UTF-8", "cylatro-wms-mobile-1.6://settings/transfer");
			Assert.StartsWith("== Einstellungen übertragen ==", link);
		}

		/// <summary>An open alert takes the taps and typing; Back cancels it and leaves the page under it.</summary>
		[Fact]
		public async Task AlertsAreModal()
		{
			var screen = await Run("C.UTF-8", null, "type Serveradresse Fake", "tap Speichern", "type Passwort falsch", "type Passwort pass", "tap Anmelden", "back");
			Assert.Contains("** alert: Anmeldung fehlgeschlagen - Benutzername oder Passwort ist falsch. ** [Schließen]\n> type Passwort pass\na dialog is open", screen);
			Assert.Contains("> tap Anmelden\nnothing to tap in the dialog: Anmelden\n", screen);
			var afterBack = screen.Substring(screen.IndexOf("> back\n", StringComparison.Ordinal));
			Assert.StartsWith("> back\n== Anmelden ==", afterBack);
			Assert.DoesNotContain("** alert", afterBack);
		}

		/// <summary>On a device in English the app, which has German texts only, shows German dates.</summary>
		[Fact]
		public async Task DatesFollowTheAppsCulture()
		{
			var screen = await Run("en_US.UTF-8", null, "type Serveradresse Fake", "tap Speichern", "type Benutzername admin", "type Passwort pass", "back", "tap Inventur");
			Assert.Contains("- Inventur 1 | 20.04.2018\n", screen);
		}

		private static Task<string> Run(string language, string intent, params string[] lines) => AndroidHostRun.Run(lines, intent, language);
	}
}
