// Stand-in for Telerik's gauge parts: the axis range, value indicators and coloured ranges a gauge holds.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.XamarinForms.Common;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataVisualization.Gauges
{
	public enum GaugeElementPosition
	{
		Start,
		Center,
		End
	}

	/// <summary>
	/// No gauge part is drawn here: the properties are only stored for bindings, whereas Telerik's
	/// gauges render the axis with its ticks and labels, the indicators and the coloured ranges.
	/// </summary>
	public abstract class GaugeElement : Element
	{
	}

	public class GaugeLinearAxis : GaugeElement
	{
		public static readonly BindableProperty MinimumProperty =
			BindableProperty.Create(nameof(Minimum), typeof(double), typeof(GaugeLinearAxis), 0d);

		public static readonly BindableProperty MaximumProperty =
			BindableProperty.Create(nameof(Maximum), typeof(double), typeof(GaugeLinearAxis), 100d);

		public static readonly BindableProperty ShowLabelsProperty =
			BindableProperty.Create(nameof(ShowLabels), typeof(bool), typeof(GaugeLinearAxis), true);

		public static readonly BindableProperty StrokeThicknessProperty =
			BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(GaugeLinearAxis), 1d);

		public static readonly BindableProperty TickThicknessProperty =
			BindableProperty.Create(nameof(TickThickness), typeof(double), typeof(GaugeLinearAxis), 1d);

		public double Minimum
		{
			get => (double)GetValue(MinimumProperty);
			set => SetValue(MinimumProperty, value);
		}

		public double Maximum
		{
			get => (double)GetValue(MaximumProperty);
			set => SetValue(MaximumProperty, value);
		}

		public bool ShowLabels
		{
			get => (bool)GetValue(ShowLabelsProperty);
			set => SetValue(ShowLabelsProperty, value);
		}

		public double StrokeThickness
		{
			get => (double)GetValue(StrokeThicknessProperty);
			set => SetValue(StrokeThicknessProperty, value);
		}

		public double TickThickness
		{
			get => (double)GetValue(TickThicknessProperty);
			set => SetValue(TickThicknessProperty, value);
		}
	}

	public class GaugeBarIndicator : GaugeElement
	{
		public static readonly BindableProperty ValueProperty =
			BindableProperty.Create(nameof(Value), typeof(double), typeof(GaugeBarIndicator), 0d);

		public static readonly BindableProperty FillProperty =
			BindableProperty.Create(nameof(Fill), typeof(Color), typeof(GaugeBarIndicator), Color.Default);

		public static readonly BindableProperty StrokeProperty =
			BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(GaugeBarIndicator), Color.Default);

		public static readonly BindableProperty StrokeThicknessProperty =
			BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(GaugeBarIndicator), 0d);

		public static readonly BindableProperty AnimationSettingsProperty =
			BindableProperty.Create(nameof(AnimationSettings), typeof(AnimationSettings), typeof(GaugeBarIndicator));

		public double Value
		{
			get => (double)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		public Color Fill
		{
			get => (Color)GetValue(FillProperty);
			set => SetValue(FillProperty, value);
		}

		public Color Stroke
		{
			get => (Color)GetValue(StrokeProperty);
			set => SetValue(StrokeProperty, value);
		}

		public double StrokeThickness
		{
			get => (double)GetValue(StrokeThicknessProperty);
			set => SetValue(StrokeThicknessProperty, value);
		}

		public AnimationSettings AnimationSettings
		{
			get => (AnimationSettings)GetValue(AnimationSettingsProperty);
			set => SetValue(AnimationSettingsProperty, value);
		}
	}

	public class GaugeRange : GaugeElement
	{
		public static readonly BindableProperty FromProperty =
			BindableProperty.Create(nameof(From), typeof(double), typeof(GaugeRange), 0d);

		public static readonly BindableProperty ToProperty =
			BindableProperty.Create(nameof(To), typeof(double), typeof(GaugeRange), 0d);

		public static readonly BindableProperty ColorProperty =
			BindableProperty.Create(nameof(Color), typeof(Color), typeof(GaugeRange), Color.Default);

		public double From
		{
			get => (double)GetValue(FromProperty);
			set => SetValue(FromProperty, value);
		}

		public double To
		{
			get => (double)GetValue(ToProperty);
			set => SetValue(ToProperty, value);
		}

		public Color Color
		{
			get => (Color)GetValue(ColorProperty);
			set => SetValue(ColorProperty, value);
		}
	}

	[ContentProperty(nameof(Ranges))]
	public class GaugeRangesDefinition : GaugeElement
	{
		public static readonly BindableProperty StartThicknessProperty =
			BindableProperty.Create(nameof(StartThickness), typeof(double), typeof(GaugeRangesDefinition), 0d);

		public static readonly BindableProperty EndThicknessProperty =
			BindableProperty.Create(nameof(EndThickness), typeof(double), typeof(GaugeRangesDefinition), 0d);

		public static readonly BindableProperty OffsetProperty =
			BindableProperty.Create(nameof(Offset), typeof(double), typeof(GaugeRangesDefinition), 0d);

		public static readonly BindableProperty PositionProperty =
			BindableProperty.Create(nameof(Position), typeof(GaugeElementPosition), typeof(GaugeRangesDefinition), GaugeElementPosition.Center);

		public GaugeRangesDefinition()
		{
			var ranges = new ObservableCollection<GaugeRange>();
			ranges.CollectionChanged += (sender, args) =>
			{
				if (args.NewItems == null)
					return;
				foreach (GaugeRange range in args.NewItems)
				{
					range.Parent = this;
					SetInheritedBindingContext(range, BindingContext);
				}
			};
			Ranges = ranges;
		}

		public IList<GaugeRange> Ranges { get; }

		public double StartThickness
		{
			get => (double)GetValue(StartThicknessProperty);
			set => SetValue(StartThicknessProperty, value);
		}

		public double EndThickness
		{
			get => (double)GetValue(EndThicknessProperty);
			set => SetValue(EndThicknessProperty, value);
		}

		public double Offset
		{
			get => (double)GetValue(OffsetProperty);
			set => SetValue(OffsetProperty, value);
		}

		public GaugeElementPosition Position
		{
			get => (GaugeElementPosition)GetValue(PositionProperty);
			set => SetValue(PositionProperty, value);
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			foreach (var range in Ranges)
				SetInheritedBindingContext(range, BindingContext);
		}
	}
}
