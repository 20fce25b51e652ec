// Stand-in for Telerik's chart base: a plain view that holds its series and hands them its binding context.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Chart
{
	[ContentProperty(nameof(Series))]
	public abstract class RadChartBase : View
	{
		protected RadChartBase()
		{
			var series = new ObservableCollection<ChartSeries>();
			series.CollectionChanged += (sender, args) => AdoptParts(args.NewItems);
			Series = series;
		}

		public IList<ChartSeries> Series { get; }

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			foreach (var part in GetParts())
				SetInheritedBindingContext(part, BindingContext);
		}

		protected virtual IEnumerable<ChartElement> GetParts() => Series;

		protected void AdoptPart(ChartElement part)
		{
			if (part == null)
				return;
			part.Parent = this;
			SetInheritedBindingContext(part, BindingContext);
		}

		private void AdoptParts(System.Collections.IList parts)
		{
			if (parts == null)
				return;
			foreach (ChartElement part in parts)
				AdoptPart(part);
		}
	}
}
