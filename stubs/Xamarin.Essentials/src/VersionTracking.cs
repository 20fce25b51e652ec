// Stand-in for Xamarin.Essentials' VersionTracking (Android build): records the app's versions and builds in its preferences.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Xamarin.Essentials
{
	public static class VersionTracking
	{
		private const string VersionsKey = "VersionTracking.Versions";
		private const string BuildsKey = "VersionTracking.Builds";

		/// <summary>
		/// Adds the current version name and code to the "|"-joined lists in the preferences
		/// "&lt;package&gt;.xamarinessentials.versiontracking", as Essentials does. Without an Application (code run
		/// without the host) there is no package and nothing is recorded.
		/// </summary>
		public static void Track()
		{
			var context = Application.Context;
			if (context == null)
			{
				return;
			}

			var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
			var preferences = context.GetSharedPreferences($"{context.PackageName}.xamarinessentials.versiontracking", FileCreationMode.Private);
			var editor = preferences.Edit();
			Add(preferences, editor, VersionsKey, info.VersionName);
			Add(preferences, editor, BuildsKey, info.VersionCode.ToString());
			editor.Apply();
		}

		private static void Add(ISharedPreferences preferences, ISharedPreferencesEditor editor, string key, string value)
		{
			var values = preferences.GetString(key, null)?.Split('|').ToList() ?? new List<string>();
			if (!values.Contains(value))
			{
				values.Add(value);
				editor.PutString(key, string.Join("|", values));
			}
		}
	}
}
