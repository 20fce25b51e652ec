// Stand-in for AndroidHUD's AndHUD: nothing is drawn; the shown status is kept (IsShowing, CurrentStatus) until Dismiss.
using System;
using Android.App;
using Android.Content;

namespace AndroidHUD
{
	public enum MaskType
	{
		None = 1,
		Clear = 2,
		Black = 3,
	}

	public class AndHUD
	{
		public static AndHUD Shared { get; } = new AndHUD();

		public bool IsShowing { get; private set; }

		public string CurrentStatus { get; private set; }

		/// <summary>
		/// Every argument except status is ignored here; AndroidHUD uses them for the dialog it
		/// shows.
		/// </summary>
		public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null, Action<Dialog> prepareDialogCallback = null, Action<Dialog> dialogShownCallback = null)
		{
			IsShowing = true;
			CurrentStatus = status;
		}

		public void Dismiss(Context context = null)
		{
			IsShowing = false;
			CurrentStatus = null;
		}
	}
}
