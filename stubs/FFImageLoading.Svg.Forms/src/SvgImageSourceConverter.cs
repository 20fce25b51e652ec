// Stand-in for FFImageLoading's SvgImageSourceConverter: turns "resource://name" into an SvgImageSource and passes image sources through.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
	public class SvgImageSourceConverter : IValueConverter
	{
		private const string ResourceScheme = "resource://";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case ImageSource imageSource:
					return imageSource;
				case string text when text.StartsWith(ResourceScheme, StringComparison.OrdinalIgnoreCase):
					return SvgImageSource.FromResource(text.Substring(ResourceScheme.Length));
				case string text when !string.IsNullOrWhiteSpace(text):
					return ImageSource.FromFile(text);
				default:
					return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
