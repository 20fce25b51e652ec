using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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

		/// <summary>Runs the host on a device in the language, started with the intent (if any), and returns its screen.</summary>
		private static async Task<string> Run(string language, string intent, params string[] lines)
		{
			var data = Directory.CreateTempSubdirectory("app-tests-");
			var host = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				Environment = { ["ANDROID_STANDIN_DATA"] = data.FullName, ["LANG"] = language }
			};
			host.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
			if (intent != null)
			{
				host.ArgumentList.Add(intent);
			}

			using var process = Process.Start(host);
			var output = process.StandardOutput.ReadToEndAsync();
			var error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(string.Join("\n", lines) + "\n");
			process.StandardInput.Close();
			using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60)))
			{
				try
				{
					await process.WaitForExitAsync(timeout.Token);
				}
				catch (OperationCanceledException)
				{
					process.Kill(true);
				}
			}

			var screen = await output;
			data.Delete(true);
			Assert.True(process.HasExited && process.ExitCode == 0, "host did not end well:\n" + screen + await error);
			return screen;
		}
	}
}
