// Stand-in for FFImageLoading's Android parts: CachedImageRenderer.Init (renderer start-up) and ImageService (the image
// cache); the stand-in keeps no cache.
namespace FFImageLoading.Forms.Platform
{
	public static class CachedImageRenderer
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(bool? enableFastRenderer)
		{
			IsInitialized = true;
		}
	}
}

namespace FFImageLoading
{
	public sealed class ImageService
	{
		public static ImageService Instance { get; } = new ImageService();

		public void InvalidateMemoryCache()
		{
		}
	}
}
