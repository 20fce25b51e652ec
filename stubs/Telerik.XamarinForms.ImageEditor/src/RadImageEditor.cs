// Stand-in for Telerik's RadImageEditor: shows its Source image; it offers no editing, so SaveAsync writes the source image as it is.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Telerik.XamarinForms.ImageEditor
{
	public enum ImageFormat
	{
		Jpeg,
		Png
	}

	public class RadImageEditor : ContentView
	{
		public static readonly BindableProperty SourceProperty =
			BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(RadImageEditor),
				propertyChanged: (bindable, oldValue, newValue) => ((RadImageEditor)bindable)._image.Source = (ImageSource)newValue);

		private readonly Image _image;

		public RadImageEditor()
		{
			_image = new Image { Aspect = Aspect.AspectFit };
			Content = _image;
		}

		[TypeConverter(typeof(ImageSourceConverter))]
		public ImageSource Source
		{
			get => (ImageSource)GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}

		/// <summary>
		/// Writes the source image's bytes to <paramref name="outputStream"/> unchanged: the
		/// stand-in neither edits nor re-encodes, so format and quality are not applied.
		/// </summary>
		public async Task SaveAsync(Stream outputStream, ImageFormat imageFormat, double imageQuality)
		{
			if (outputStream == null)
				throw new ArgumentNullException(nameof(outputStream));

			switch (Source)
			{
				case StreamImageSource streamSource when streamSource.Stream != null:
					using (var input = await streamSource.Stream(CancellationToken.None))
					{
						if (input != null)
							await input.CopyToAsync(outputStream);
					}
					break;
				case FileImageSource fileSource when File.Exists(fileSource.File):
					using (var input = File.OpenRead(fileSource.File))
					{
						await input.CopyToAsync(outputStream);
					}
					break;
				default:
					throw new InvalidOperationException("The image editor has no image to save.");
			}
		}
	}
}
