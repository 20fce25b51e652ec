/*
 * Overrides the flyout width on tablets: after each layout pass the flyout gets a width of at most
 * 416 with its height kept, and its renderer is asked to lay out again. Other idioms keep the
 * default layout.
 */
using System;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(FlyoutPage), typeof(CYLATRO.WMS.MobileApp.Xamarin.Android.Native.DefaultFlyoutPageRenderer))]
namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    using global::Android.Content;
    using global::Xamarin.Forms.Platform.Android;
    using Platform = global::Xamarin.Forms.Platform.Android.Platform;

    public class DefaultFlyoutPageRenderer : FlyoutPageRenderer
    {
        public DefaultFlyoutPageRenderer(Context context) : base(context)
        {
        }

        private const int DefaultMasterTabletSize = 416;
        private FlyoutPage _page;

        /// <summary>
        /// Example: a 1200 pixel wide screen gives 416, and a 300 pixel wide screen gives 300.
        /// </summary>
        private double DefaultWidthMasterTablet => Math.Min(Device.Info.PixelScreenSize.Width, DefaultMasterTabletSize);

        protected override void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
            base.OnElementChanged(oldElement, newElement);
            // Stored for OnMasterLayout, which reads it on every tablet layout pass.
            _page = newElement as FlyoutPage;
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            OnMasterLayout();
        }

        private void OnMasterLayout()
        {
            if (Device.Idiom != TargetIdiom.Tablet)
            {
                return;
            }

            var width = DefaultWidthMasterTablet;
            var height = _page.FlyoutBounds.Height;
            var masterBounds = new Rectangle(0, 0, width, height);
            _page.FlyoutBounds = masterBounds;
            var view = Platform.GetRenderer(_page.Flyout);
            // The flyout's renderer is relaid out so the new bounds take effect; if it has no
            // renderer, that step is skipped.
            view?.UpdateLayout();
        }
    }
}
