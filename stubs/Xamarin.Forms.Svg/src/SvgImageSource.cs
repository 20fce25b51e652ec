// Stand-in for Xamarin.Forms.Svg: an image source holding SVG data (from a stream), and its Android handler, which gives
// no bitmap (the stand-in draws nothing).
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms.Svg
{
	public class SvgImageSource : ImageSource
	{
		public SvgImageSource(Func<CancellationToken, Task<Stream>> stream, double width, double height)
		{
			StreamFunc = stream;
			Width = width;
			Height = height;
		}

		public Func<CancellationToken, Task<Stream>> StreamFunc { get; }

		public double Width { get; }

		public double Height { get; }
	}
}

namespace Xamarin.Forms.Svg.Droid
{
	public class SvgImageSourceHandler : IImageSourceHandler
	{
		public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
		{
			return Task.FromResult<Bitmap>(null);
		}
	}
}
