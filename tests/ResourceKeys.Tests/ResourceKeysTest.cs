/*
 * Checks that every localization key the app's code names has a text. It scans the C# sources of
 * four app projects for localization calls and enum formatters, and looks each key up in one of
 * two embedded resource sets with the invariant culture. Keys that have no text are gathered in a
 * sorted set, which must end up empty. The repository root is found by walking up from the test's
 * output directory until it holds WMS.sln.
 */
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using Xunit;

namespace ResourceKeys.Tests
{
	/// <summary>
	/// Every key the app's code looks up through ILocalizationProvider must have a text in the
	/// embedded resources, or the screen shows nothing (the lookup returns null).
	/// </summary>
	public class ResourceKeysTest
	{
		private static readonly string[] Parts =
		{
			"CYLATRO.WMS.MobileApp", "CYLATRO.MobileApp.Shared.Core",
			"CYLATRO.MobileApp.Shared.Xamarin.Android", "CYLATRO.WMS.MobileApp.Xamarin",
		};

		// Localize("Key", ...), LocalizeServer(nameof(X.Key)), Localize(cond ? "A" : "B", ...)
		private static readonly Regex LiteralCall = new(
			@"\b(?<m>Localize(?:Server)?(?:WithDefault)?)\(\s*(?:""(?<k>\w+)""(?!\s*\+)|nameof\((?:\w+\s*\.\s*)*(?<k>\w+)\s*\)|[^;""]*?\?\s*""(?<k>\w+)""\s*:\s*""(?<k>\w+)"")");

		// class XFormatter : EnumFormatter<T> looks up "T_Value", with an optional "Prefix_" + in front.
		private static readonly Regex EnumFormatter = new(@":\s*EnumFormatter<(?<t>\w+)>");
		/// <summary>
		/// Only the first match in a formatter's source supplies the prefix, and that prefix goes
		/// in front of every key for that enum.
		/// </summary>
		private static readonly Regex KeyPrefix = new(@"return\s+""(?<p>\w+)""\s*\+\s*base\.GetKeyForEnum");

		[Fact]
		public void EveryLookedUpKeyHasAText()
		{
			var root = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "WMS.sln")))
			{
				root = Path.GetDirectoryName(root);
			}

			var assembly = typeof(ResourceKeysTest).Assembly;
			var app = new ResourceManager("CYLATRO.WMS.MobileApp.Properties.WMS-Mobile-App", assembly);
			var server = new ResourceManager("CYLATRO.WMS.MobileApp.Properties.WMS-Mobile-Server_Exceptions", assembly);

			// Only these projects are searched for calls and formatters, while enum declarations
			// are also looked up in the contracts project.
			var sources = Parts.SelectMany(p => Directory.GetFiles(Path.Combine(root, p), "*.cs", SearchOption.AllDirectories))
				.Select(File.ReadAllText).ToList();
			var enumSources = sources.Concat(Directory.GetFiles(Path.Combine(root, "CYLATRO.WMS.Mobile.Contracts"), "*.cs", SearchOption.AllDirectories)
				.Select(File.ReadAllText)).ToList();

			var missing = new SortedSet<string>();
			foreach (var source in sources)
			{
				foreach (Match call in LiteralCall.Matches(source))
				{
					// StartsWith matches both LocalizeServer and LocalizeServerWithDefault, so
					// either form is checked against the server-exceptions resources.
					var manager = call.Groups["m"].Value.StartsWith("LocalizeServer") ? server : app;
					// A conditional call captures group k twice, once for each branch, so every
					// capture is checked and not just the last.
					foreach (Capture key in call.Groups["k"].Captures)
					{
						if (manager.GetString(key.Value, CultureInfo.InvariantCulture) == null)
						{
							missing.Add(key.Value);
						}
					}
				}

				var formatter = EnumFormatter.Match(source);
				if (!formatter.Success)
				{
					continue;
				}

				var type = formatter.Groups["t"].Value;
				var prefix = KeyPrefix.Match(source).Groups["p"].Value;
				foreach (var value in enumSources.SelectMany(s => EnumValues(s, type)))
				{
					// For example, prefix "Pre", enum Foo and member Bar give the key
					// "PreFoo_Bar".
					var key = prefix + type + "_" + value;
					if (app.GetString(key, CultureInfo.InvariantCulture) == null)
					{
						missing.Add(key);
					}
				}
			}

			Assert.Empty(missing);
		}

		private static IEnumerable<string> EnumValues(string source, string type)
		{
			var body = Regex.Match(source, @"\benum\s+" + type + @"\b[^{]*\{(?<b>[^}]*)\}");
			if (!body.Success)
			{
				return Enumerable.Empty<string>();
			}

			// Comments and attributes are stripped first, so "[X] A = 1, // note" yields just "A".
			var members = Regex.Replace(body.Groups["b"].Value, @"//[^\n]*|/\*.*?\*/|\[[^\]]*\]", "", RegexOptions.Singleline);
			return members.Split(',').Select(m => m.Split('=')[0].Trim()).Where(m => m.Length > 0);
		}
	}
}
