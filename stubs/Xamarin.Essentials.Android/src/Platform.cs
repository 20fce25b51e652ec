// Stand-in for the Android-only Xamarin.Essentials.Platform (Init, OnRequestPermissionsResult), which the served
// netstandard Xamarin.Essentials lacks: keeps the current activity; permission results need no handling, as the host
// grants every permission (Context.CheckSelfPermission).
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
	public static class Platform
	{
		public static Activity CurrentActivity { get; private set; }

		public static void Init(Activity activity, Bundle bundle)
		{
			CurrentActivity = activity;
		}

		public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
		}
	}
}
