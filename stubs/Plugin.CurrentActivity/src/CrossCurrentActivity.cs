// Stand-in for Plugin.CurrentActivity: keeps the activity (and the application's context) it was initialised with.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Activity Activity { get; set; }

		Android.Content.Context AppContext { get; }

		void Init(Activity activity, Bundle bundle);
	}

	public static class CrossCurrentActivity
	{
		public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

		private sealed class CurrentActivityImplementation : ICurrentActivity
		{
			public Activity Activity { get; set; }

			public Android.Content.Context AppContext => Application.Context;

			/// <summary>
			/// This only stores the given activity and ignores the bundle, whereas the plugin also
			/// keeps track of each later activity.
			/// </summary>
			public void Init(Activity activity, Bundle bundle)
			{
				Activity = activity;
			}
		}
	}
}
