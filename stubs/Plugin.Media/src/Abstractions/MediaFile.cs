// Stand-in for Plugin.Media's MediaFile: a photo file taken or picked, by path.
using System;
using System.IO;

namespace Plugin.Media.Abstractions
{
	public class MediaFile : IDisposable
	{
		private readonly Func<Stream> _streamGetter;

		public MediaFile(string path, Func<Stream> streamGetter)
		{
			Path = path;
			_streamGetter = streamGetter;
		}

		public string Path { get; }

		public Stream GetStream() => _streamGetter();

		public void Dispose()
		{
		}
	}
}
