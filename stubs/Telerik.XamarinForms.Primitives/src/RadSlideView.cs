// Stand-in for Telerik's RadSlideView: shows one item of its ItemsSource at a time, the one at SelectedIndex, through its ItemTemplate.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
	public class RadSlideView : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadSlideView),
				propertyChanged: (bindable, oldValue, newValue) => ((RadSlideView)bindable).OnItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

		public static readonly BindableProperty ItemTemplateProperty =
			BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RadSlideView),
				propertyChanged: (bindable, oldValue, newValue) => ((RadSlideView)bindable).ShowSelectedItem());

		public static readonly BindableProperty SelectedIndexProperty =
			BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(RadSlideView), 0, BindingMode.TwoWay,
				propertyChanged: (bindable, oldValue, newValue) => ((RadSlideView)bindable).ShowSelectedItem());

		/// <summary>
		/// Telerik's RadSlideView draws indicators sized by this and the next property and lets the
		/// user swipe between items, but this stub draws no indicators and handles no swipe, so
		/// both sizes are only stored and SelectedIndex changes only through code or a binding.
		/// </summary>
		public static readonly BindableProperty IndicatorFontSizeProperty =
			BindableProperty.Create(nameof(IndicatorFontSize), typeof(double), typeof(RadSlideView), 10d);

		public static readonly BindableProperty SelectedIndicatorFontSizeProperty =
			BindableProperty.Create(nameof(SelectedIndicatorFontSize), typeof(double), typeof(RadSlideView), 10d);

		private object _shownItem;
		private DataTemplate _shownTemplate;

		public IEnumerable ItemsSource
		{
			get => (IEnumerable)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}

		public DataTemplate ItemTemplate
		{
			get => (DataTemplate)GetValue(ItemTemplateProperty);
			set => SetValue(ItemTemplateProperty, value);
		}

		public int SelectedIndex
		{
			get => (int)GetValue(SelectedIndexProperty);
			set => SetValue(SelectedIndexProperty, value);
		}

		public double IndicatorFontSize
		{
			get => (double)GetValue(IndicatorFontSizeProperty);
			set => SetValue(IndicatorFontSizeProperty, value);
		}

		public double SelectedIndicatorFontSize
		{
			get => (double)GetValue(SelectedIndicatorFontSizeProperty);
			set => SetValue(SelectedIndicatorFontSizeProperty, value);
		}

		private void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
		{
			if (oldSource is INotifyCollectionChanged oldCollection)
				oldCollection.CollectionChanged -= ItemsSourceOnCollectionChanged;
			if (newSource is INotifyCollectionChanged newCollection)
				newCollection.CollectionChanged += ItemsSourceOnCollectionChanged;

			ShowSelectedItem();
		}

		private void ItemsSourceOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			ShowSelectedItem();
		}

		protected virtual DataTemplate SelectTemplate(object item)
		{
			var template = ItemTemplate;
			return template is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : template;
		}

		private void ShowSelectedItem()
		{
			var items = ItemsSource?.Cast<object>().ToList();
			if (items == null || items.Count == 0)
			{
				_shownItem = null;
				_shownTemplate = null;
				Content = null;
				return;
			}

			// An index outside the source shows the nearest end.
			var index = SelectedIndex < 0 ? 0 : SelectedIndex >= items.Count ? items.Count - 1 : SelectedIndex;
			var item = items[index];
			var template = SelectTemplate(item);

			if (Content != null && Equals(item, _shownItem) && template == _shownTemplate)
				return;

			View view;
			if (template == null)
				view = new Label { Text = item?.ToString() };
			else
			{
				var content = template.CreateContent();
				view = content as View ?? (content as ViewCell)?.View;
			}

			if (view != null)
				view.BindingContext = item;

			_shownItem = item;
			_shownTemplate = template;
			Content = view;
		}
	}
}
