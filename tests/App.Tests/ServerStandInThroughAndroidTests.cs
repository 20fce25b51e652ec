using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace App.Tests
{
	public class ServerStandInThroughAndroidTests
	{
		/// <summary>
		/// Started as Android starts it, the app pointed at the mobile server's stand-in (its REST backend) finds the
		/// server, lists its users, refuses a wrong password with the server's message, logs in with the right one and
		/// shows the server's figures on the dashboard.
		/// </summary>
		[Fact]
		public async Task LogsInAtTheServerAndShowsItsFigures()
		{
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			var port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			using var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "MobileServer.dll") + "\" " + port)
			{
				RedirectStandardOutput = true
			});
			string line;
			while ((line = await server.StandardOutput.ReadLineAsync()) != null && !line.Contains("Now listening on"))
			{
			}

			_ = server.StandardOutput.ReadToEndAsync();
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
				"type Serveradresse http://localhost:" + port,
				"tap Speichern",
				"type Benutzername anna",
				"type Passwort falsch",
				"type Passwort lager",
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

			server.Kill(true);
			var screen = await output;
			data.Delete(true);
			Assert.True(host.HasExited && host.ExitCode == 0, "host did not end well:\n" + screen + await error);
			Assert.Contains("** alert: Verbindung erfolgreich", screen);
			Assert.Contains("> tap Speichern\n== Anmelden ==\n[picker] Server: Mein Server (http://localhost:" + port + ")", screen);
			Assert.Contains("(anna - Anna Becker, jonas - Jonas Wolf, leitung - Lager Leitung)", screen);
			Assert.Contains("> type Passwort falsch\ntoast: Benutzername oder Passwort ist falsch.\n== Anmelden ==", screen);
			Assert.Contains("> type Passwort lager\n== Dashboard ==\nPicklisten\n199 Pakete in den letzten 7 Tage\n293 Aufträge in den letzten 7 Tage\n"
				+ "Inventur: 37 von 240 Plätzen offen\n", screen);
		}
	}
}
