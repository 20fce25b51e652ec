using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace App.Tests
{
	/// <summary>Runs the host that plays Android (stubs/AndroidHost) as a child process and returns its screen.</summary>
	internal static class AndroidHostRun
	{
		/// <summary>
		/// Starts the host on a new device (a fresh data folder) and types the lines; see the other overload.
		/// </summary>
		public static async Task<string> Run(string[] lines, string intent = null, string language = null)
		{
			var data = Directory.CreateTempSubdirectory("app-tests-");
			try
			{
				return await Run(data, lines, intent, language);
			}
			finally
			{
				data.Delete(true);
			}
		}

		/// <summary>
		/// Starts the host with the data folder, the intent (if any) and the device language (if any), types the lines
		/// and returns the screen once the host has ended; fails the test unless it ended well within 90 seconds.
		/// </summary>
		public static async Task<string> Run(DirectoryInfo data, IEnumerable<string> lines, string intent = null, string language = null)
		{
			var start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				Environment = { ["ANDROID_STANDIN_DATA"] = data.FullName }
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
			if (intent != null)
			{
				start.ArgumentList.Add(intent);
			}

			if (language != null)
			{
				start.Environment["LANG"] = language;
			}

			using var host = Process.Start(start);
			var output = host.StandardOutput.ReadToEndAsync();
			var error = host.StandardError.ReadToEndAsync();
			host.StandardInput.Write(string.Join("\n", lines) + "\n");
			host.StandardInput.Close();
			using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(90)))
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
			Assert.True(host.HasExited && host.ExitCode == 0, "host did not end well:\n" + screen + await error);
			return screen;
		}
	}
}
