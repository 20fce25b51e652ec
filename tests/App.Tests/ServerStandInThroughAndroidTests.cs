using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
			string screen;
			try
			{
				screen = await AndroidHostRun.Run(new[]
				{
					"type Serveradresse http://localhost:" + port,
					"tap Speichern",
					"type Benutzername anna",
					"type Passwort falsch",
					"type Passwort lager"
				});
			}
			finally
			{
				server.Kill(true);
			}

			Assert.Contains("** alert: Verbindung erfolgreich", screen);
			Assert.Contains("> tap Speichern\n== Anmelden ==\n[picker] Server: Mein Server (http://localhost:" + port + ")", screen);
			Assert.Contains("(anna - Anna Becker, jonas - Jonas Wolf, leitung - Lager Leitung)", screen);
			Assert.Contains("> type Passwort falsch\ntoast: Benutzername oder Passwort ist falsch.\n== Anmelden ==", screen);
			Assert.Contains("> type Passwort lager\n== Dashboard ==\nPicklisten\n199 Pakete in den letzten 7 Tage\n293 Aufträge in den letzten 7 Tage\n"
				+ "Inventur: 37 von 240 Plätzen offen\n", screen);
		}
	}
}
