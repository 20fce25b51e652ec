// Stand-in for Plugin.Media's IMedia: what the device offers for taking and picking photos.
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
	public interface IMedia
	{
		bool IsCameraAvailable { get; }

		bool IsTakePhotoSupported { get; }

		bool IsPickPhotoSupported { get; }

		Task<bool> Initialize();

		Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

		Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
	}
}
