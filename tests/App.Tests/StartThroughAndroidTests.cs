using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
			var data = Directory.CreateTempSubdirectory("app-tests-");
			var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll") + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				Environment = { ["ANDROID_STANDIN_DATA"] = data.FullName }
			};
			using var host = Process.Start(start);
			var output = host.StandardOutput.ReadToEndAsync();
			var error = host.StandardError.ReadToEndAsync();
			host.StandardInput.Write(string.Join("\n",
				"type Serveradresse Fake",
				"tap Speichern",
				"tap Speichern",
				"type Benutzername admin",
				"type Passwort pass",
				"back",
				"tap Umlagerung",
				"back",
				"tap Einstellungen",
				""));
			host.StandardInput.Close();
			using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60)))
			{
				try
				{
					await host.WaitForExitAsync(timeout.Token);
				}
				catch (OperationCanceledException)
				{
					host.Kill(true);
				}
			}

			var screen = await output;
			data.Delete(true);
			Assert.True(host.HasExited && host.ExitCode == 0, "host did not end well:\n" + screen + await error);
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
