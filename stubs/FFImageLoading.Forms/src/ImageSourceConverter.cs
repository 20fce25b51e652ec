// Stand-in for FFImageLoading's ImageSourceConverter: "resource://name" gives the embedded resource of that name, a URL a web image, anything else a file.
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
	[Xamarin.Forms.Xaml.TypeConversion(typeof(ImageSource))]
	public class ImageSourceConverter : TypeConverter
	{
		private const string ResourceScheme = "resource://";

		public override object ConvertFromInvariantString(string value)
		{
			if (string.IsNullOrWhiteSpace(value))
				return null;

			if (value.StartsWith(ResourceScheme, StringComparison.OrdinalIgnoreCase))
			{
				var resourceName = value.Substring(ResourceScheme.Length);
				return ImageSource.FromStream(() => OpenResource(resourceName));
			}

			if (Uri.TryCreate(value, UriKind.Absolute, out var uri) && uri.Scheme != "file")
				return ImageSource.FromUri(uri);

			return ImageSource.FromFile(value);
		}

		/// <summary>
		/// Looks the resource up in every loaded assembly; null when none embeds it.
		/// </summary>
		private static Stream OpenResource(string resourceName)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
			{
				if (assembly.GetManifestResourceNames().Contains(resourceName))
					return assembly.GetManifestResourceStream(resourceName);
			}
			return null;
		}
	}
}
