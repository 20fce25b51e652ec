/*
 * Renders a Xamarin.Forms view's native Android view into a PNG and returns the bytes together
 * with the pixel width and height. Anything that is not a Forms View yields null.
 */
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
    using System.Threading.Tasks;
    using global::Android.Graphics;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Platform.Android;
    using System.IO;
    using System;

    public class ScreenshotService : IScreenshotService
    {
        public async Task<Tuple<byte[], int, int>> CaptureAsync(object element)
        {
            if (!(element is View xfView))
            {
                return null;
            }

            if (!(Bitmap.Config.Argb8888 is Bitmap.Config config))
            {
                return null;
            }

            // The size comes from the native view's current layout, so the view must already be
            // laid out; Android's CreateBitmap rejects a width or height of zero.
            var renderer = global::Xamarin.Forms.Platform.Android.Platform.GetRenderer(xfView).View;
            var width = renderer.Width;
            var height = renderer.Height;

            // Render the element to a bitmap
            using (Bitmap screenshot = Bitmap.CreateBitmap(width, height, config))
            {
                if (screenshot == null)
                {
                    return null;
                }
                var canvas = new Canvas(screenshot);
                renderer.Draw(canvas);

                // Convert the bitmap to a byte array
                using (var stream = new MemoryStream())
                {
                    // PNG is lossless, so the quality value 100 has no effect. ToArray copies the
                    // bytes before the bitmap and the stream are disposed.
                    await screenshot.CompressAsync(Bitmap.CompressFormat.Png, 100, stream);
                    return new Tuple<byte[], int, int>(stream.ToArray(), width, height);
                }
            }
        }
    }
}
