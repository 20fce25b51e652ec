/*
 * Draws a light grey vertical dashed line down its canvas's left edge, using one static stroke
 * paint that all instances share and the first constructor builds.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DottedLine : SKCanvasView
    {
        /// <summary>
        /// Built once and then reused, so the dash sizes come from the display density read at the
        /// first construction.
        /// </summary>
        private static SKPaint _paint;

        public DottedLine()
        {
            SetupPaint();
            PaintSurface += OnCanvasViewPaintSurface;
        }

        private static void SetupPaint()
        {
            if (_paint != null)
                return;
            
            // iOS before 10.3 uses a fixed density of 2. For example, density 2.625 gives stroke
            // width 2 and a dash and gap of 7 each (3 × 2.625 = 7.875, truncated).
            var deviceDensity = Device.RuntimePlatform == Device.iOS && DeviceInfo.Version < new Version(10, 3)
                    ? 2
                    : DeviceDisplay.MainDisplayInfo.Density;

            var density = 3 * deviceDensity;

	        _paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = new SKColor(221, 221, 221),
                StrokeWidth = (int) deviceDensity,
                PathEffect = SKPathEffect.CreateDash(new[] {(float) (int) density, (float) (int) density}, 0)
            };
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var canvas = args.Surface.Canvas;

            canvas.Clear();

            var path = new SKPath();
            
            path.MoveTo(0, 0);
            path.LineTo(0, info.Height);

            canvas.DrawPath(path, _paint);
        }
    }
}
