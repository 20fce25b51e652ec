// Stand-in for ZXing.Net.Mobile.Forms.Android's Platform.Init: the Android start-up of the scanner views; nothing to set up.
namespace ZXing.Net.Mobile.Forms.Android
{
	public static class Platform
	{
		public static bool IsInitialized { get; private set; }

		public static void Init()
		{
			IsInitialized = true;
		}
	}
}
