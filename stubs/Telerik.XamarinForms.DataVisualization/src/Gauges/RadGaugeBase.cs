// Stand-in for Telerik's gauges: plain views that hold their axis, indicators and ranges and hand them their binding context.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataVisualization.Gauges
{
	public abstract class RadGaugeBase : View
	{
		public static readonly BindableProperty AxisProperty =
			BindableProperty.Create(nameof(Axis), typeof(GaugeLinearAxis), typeof(RadGaugeBase),
				propertyChanged: (bindable, oldValue, newValue) => ((RadGaugeBase)bindable).AdoptPart((Element)newValue));

		public static readonly BindableProperty RangesProperty =
			BindableProperty.Create(nameof(Ranges), typeof(GaugeRangesDefinition), typeof(RadGaugeBase),
				propertyChanged: (bindable, oldValue, newValue) => ((RadGaugeBase)bindable).AdoptPart((Element)newValue));

		protected RadGaugeBase()
		{
			var indicators = new ObservableCollection<GaugeBarIndicator>();
			indicators.CollectionChanged += (sender, args) =>
			{
				if (args.NewItems == null)
					return;
				foreach (Element indicator in args.NewItems)
					AdoptPart(indicator);
			};
			Indicators = indicators;
			Ranges = new GaugeRangesDefinition();
		}

		public GaugeLinearAxis Axis
		{
			get => (GaugeLinearAxis)GetValue(AxisProperty);
			set => SetValue(AxisProperty, value);
		}

		public GaugeRangesDefinition Ranges
		{
			get => (GaugeRangesDefinition)GetValue(RangesProperty);
			set => SetValue(RangesProperty, value);
		}

		public IList<GaugeBarIndicator> Indicators { get; }

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			if (Axis != null)
				SetInheritedBindingContext(Axis, BindingContext);
			if (Ranges != null)
				SetInheritedBindingContext(Ranges, BindingContext);
			foreach (var indicator in Indicators)
				SetInheritedBindingContext(indicator, BindingContext);
		}

		private void AdoptPart(Element part)
		{
			if (part == null)
				return;
			part.Parent = this;
			SetInheritedBindingContext(part, BindingContext);
		}
	}

	/// <summary>
	/// StartAngle, SweepAngle and AxisRadiusFactor are only stored; Telerik's radial gauge uses
	/// them to place and size its arc, but nothing is drawn here.
	/// </summary>
	public class RadRadialGauge : RadGaugeBase
	{
		public static readonly BindableProperty StartAngleProperty =
			BindableProperty.Create(nameof(StartAngle), typeof(double), typeof(RadRadialGauge), 0d);

		public static readonly BindableProperty SweepAngleProperty =
			BindableProperty.Create(nameof(SweepAngle), typeof(double), typeof(RadRadialGauge), 360d);

		public static readonly BindableProperty AxisRadiusFactorProperty =
			BindableProperty.Create(nameof(AxisRadiusFactor), typeof(double), typeof(RadRadialGauge), 1d);

		public double StartAngle
		{
			get => (double)GetValue(StartAngleProperty);
			set => SetValue(StartAngleProperty, value);
		}

		public double SweepAngle
		{
			get => (double)GetValue(SweepAngleProperty);
			set => SetValue(SweepAngleProperty, value);
		}

		public double AxisRadiusFactor
		{
			get => (double)GetValue(AxisRadiusFactorProperty);
			set => SetValue(AxisRadiusFactorProperty, value);
		}
	}

	public class RadVerticalGauge : RadGaugeBase
	{
	}
}
