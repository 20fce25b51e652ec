/*
 * Draws a percentage as ten separated segments on a radial gauge. Whenever the binding context
 * changes, segments below Percent's tens digit fill in Color, the next segment fills partly by the
 * units digit, and the rest get a faded copy of Color.
 */
using Telerik.XamarinForms.DataVisualization.Gauges;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public sealed class SeparatedGauge : RadRadialGauge
    {
        public SeparatedGauge()
        {
        }

        #region Percent

        public static readonly BindableProperty PercentProperty = BindableProperty.Create(
            nameof(Percent), typeof(int), typeof(SeparatedGauge));

        public int Percent
        {
            get => (int)GetValue(PercentProperty);
            set => SetValue(PercentProperty, value);
        }

        #endregion Percent

        #region Color

        public static readonly BindableProperty ColorProperty = BindableProperty.Create(
            nameof(Color), typeof(global::Xamarin.Forms.Color), typeof(SeparatedGauge));

        public global::Xamarin.Forms.Color Color
        {
            get => (global::Xamarin.Forms.Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        #endregion Color

        /// <summary>
        /// Only here are the ranges rebuilt; neither property has a change callback, so setting
        /// Percent or Color alone does not redraw the gauge.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            SetPickPercent();
        }

        private void SetPickPercent()
        {
            var divide = Percent / 10;
            var targetColor = Color;
            if (targetColor.IsDefault || targetColor.A < 0.15)
            {
                targetColor = (global::Xamarin.Forms.Color)global::Xamarin.Forms.Application.Current.Resources["DefaultPicklistenVorlageColor"];
            }

            var targetColorGeneric = targetColor.MultiplyAlpha(0.15);
            base.Ranges.Ranges.Clear();
            for (int i = 0; i < 10; i++)
            {
                if (i == divide)
                {
                    // Each segment spans 0.8 between 0.1 gaps, so each unit adds 0.08; for 47,
                    // divide is 4 and the split lands at 4 + 0.56 + 0.1 = 4.66.
                    var mittle = i + Percent % 10 * 0.08 + 0.1;
                    base.Ranges.Ranges.Add(new GaugeRange { From = i + 0.1, To = mittle, Color = targetColor });
                    base.Ranges.Ranges.Add(new GaugeRange { From = mittle, To = i + 0.9, Color = targetColorGeneric });
                }
                else
                {
                    // At 100, divide is 10, so no segment is split and all ten are full.
                    base.Ranges.Ranges.Add(new GaugeRange { From = i + 0.1, To = i + 0.9, Color = i < divide ? targetColor : targetColorGeneric });
                }
            }
        }
    }
}
