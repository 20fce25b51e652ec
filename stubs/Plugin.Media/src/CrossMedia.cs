// Stand-in for Plugin.Media's CrossMedia: a device with no camera and no photo picker, so the app's own "not available" path runs.
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
	public static class CrossMedia
	{
		private static IMedia _current;

		public static IMedia Current => _current ?? (_current = new UnavailableMedia());

		private sealed class UnavailableMedia : IMedia
		{
			public bool IsCameraAvailable => false;

			public bool IsTakePhotoSupported => false;

			public bool IsPickPhotoSupported => false;

			public Task<bool> Initialize() => Task.FromResult(true);

			/// <summary>No camera: nothing is taken, as when the user cancels.</summary>
			public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult<MediaFile>(null);

			/// <summary>No photo picker: nothing is picked, as when the user cancels.</summary>
			public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult<MediaFile>(null);
		}
	}
}
