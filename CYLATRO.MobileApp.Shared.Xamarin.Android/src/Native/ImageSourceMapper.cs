/*
 * Turns a Xamarin.Forms ImageSource into an Android BitmapDrawable by picking the handler that
 * matches the source's type and loading the bitmap with the application context.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Svg;
using Xamarin.Forms.Svg.Droid;
using Application = Android.App.Application;

namespace CYLATRO.MobileApp.Shared.Xamarin.Android.Native
{
    public static class ImageSourceMapper
    {
        public static async Task<BitmapDrawable?> GetAndroidImageAsync(this ImageSource imageSource)
        {
            if (imageSource == null)
            {
                return null;
            }

            Context context = Application.Context;
            Bitmap? bitmap = await GetHandler(imageSource).LoadImageAsync(imageSource, context);

            // A null bitmap from the handler still produces a BitmapDrawable, so callers get null
            // only for a null source.
            return new BitmapDrawable(context.Resources, bitmap);
        }

        /// <summary>
        /// Font, file, stream and SVG sources each get a new handler; any other source type yields
        /// null.
        /// </summary>
        private static IImageSourceHandler? GetHandler(ImageSource source)
        {
            return source switch
            {
                FontImageSource _ => new FontImageSourceHandler(),
                FileImageSource _ => new FileImageSourceHandler(),
                StreamImageSource _ => new StreamImagesourceHandler(),
                SvgImageSource _ => new SvgImageSourceHandler(),
                _ => null
            };
        }
    }
}
