[assembly: Xamarin.Forms.ExportRenderer(typeof(Telerik.XamarinForms.ImageEditor.CropToolbarItem), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.CropToolbarItemRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    using global::Android.Content;
    using global::Android.Graphics;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Widget;
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Platform.Android;

    /// <summary>
    /// This renderer is needed by <see cref="ImageCropHandler" /> to provide an instance of
    /// Native Android Context with the correct Theme applied, so the image cropping library can work properly.
    /// </summary>
    public class CropToolbarItemRenderer : ViewRenderer
    {
        /// <summary>
        /// The theme is set on the incoming context, which changes it for every other user of that
        /// same context object.
        /// </summary>
        public CropToolbarItemRenderer(Context context)
            : base(context)
        {
            // The image cropping library crashes the App with the Android platform theme when trying to make a Crop.
            context.SetTheme(Resource.Style.Theme_AppCompat_DayNight); //Needed to avoid Crash
        }
    }
}
