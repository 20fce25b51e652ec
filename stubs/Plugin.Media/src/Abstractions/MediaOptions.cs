// Stand-in for Plugin.Media's photo options: size, compression and where a taken photo is stored.
namespace Plugin.Media.Abstractions
{
	public enum PhotoSize
	{
		Small,
		Medium,
		Large,
		Full
	}

	public class PickMediaOptions
	{
		public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

		public int CompressionQuality { get; set; } = 100;
	}

	public class StoreCameraMediaOptions
	{
		public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;

		public int CompressionQuality { get; set; } = 100;

		public bool AllowCropping { get; set; }

		public bool SaveToAlbum { get; set; }

		public string Directory { get; set; }

		public string Name { get; set; }
	}
}
