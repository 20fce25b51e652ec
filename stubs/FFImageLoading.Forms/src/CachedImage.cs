// Stand-in for FFImageLoading's CachedImage: a plain view holding its image source, aspect and downsample size.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
	/// <summary>
	/// Here the four properties are only stored; FFImageLoading's CachedImage also loads, caches
	/// and draws the image from them.
	/// </summary>
	public class CachedImage : View
	{
		public static readonly BindableProperty SourceProperty =
			BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

		public static readonly BindableProperty AspectProperty =
			BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);

		public static readonly BindableProperty DownsampleWidthProperty =
			BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);

		public static readonly BindableProperty DownsampleHeightProperty =
			BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);

		[TypeConverter(typeof(ImageSourceConverter))]
		public ImageSource Source
		{
			get => (ImageSource)GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}

		public Aspect Aspect
		{
			get => (Aspect)GetValue(AspectProperty);
			set => SetValue(AspectProperty, value);
		}

		public double DownsampleWidth
		{
			get => (double)GetValue(DownsampleWidthProperty);
			set => SetValue(DownsampleWidthProperty, value);
		}

		public double DownsampleHeight
		{
			get => (double)GetValue(DownsampleHeightProperty);
			set => SetValue(DownsampleHeightProperty, value);
		}
	}
}
