// Stand-in for Telerik's RadListView: shows its header and one view per item of ItemsSource through ItemTemplate; a tap selects the item.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Telerik.XamarinForms.Common;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls
{
	/// <summary>
	/// Unlike Telerik's RadListView, which scrolls its items, this creates a view for every item at
	/// once and stacks them with no scrolling. It then throws all of them away and rebuilds them
	/// whenever ItemsSource, its contents, ItemTemplate, LayoutDefinition or Header changes.
	/// </summary>
	public class RadListView : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadListView),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListView)bindable).OnItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

		public static readonly BindableProperty ItemTemplateProperty =
			BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RadListView),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListView)bindable).BuildItems());

		public static readonly BindableProperty SelectedItemProperty =
			BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(RadListView), null, BindingMode.TwoWay,
				propertyChanged: (bindable, oldValue, newValue) => ((RadListView)bindable).OnSelectedItemChanged(newValue));

		public static readonly BindableProperty SelectionModeProperty =
			BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(RadListView), SelectionMode.Single);

		public static readonly BindableProperty LayoutDefinitionProperty =
			BindableProperty.Create(nameof(LayoutDefinition), typeof(ListViewLayoutBase), typeof(RadListView),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListView)bindable).BuildItems());

		public static readonly BindableProperty HeaderProperty =
			BindableProperty.Create(nameof(Header), typeof(object), typeof(RadListView),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListView)bindable).BuildItems());

		/// <summary>
		/// ItemStyle, SelectedItemStyle, ItemPressedScale and ItemSelectedScale are stored but
		/// never applied to item views, whereas Telerik's list view draws item borders from the
		/// styles and scales items while they are pressed or selected.
		/// </summary>
		public static readonly BindableProperty ItemStyleProperty =
			BindableProperty.Create(nameof(ItemStyle), typeof(ListViewItemStyle), typeof(RadListView));

		public static readonly BindableProperty SelectedItemStyleProperty =
			BindableProperty.Create(nameof(SelectedItemStyle), typeof(ListViewItemStyle), typeof(RadListView));

		public static readonly BindableProperty ItemPressedScaleProperty =
			BindableProperty.Create(nameof(ItemPressedScale), typeof(double), typeof(RadListView), 1d);

		public static readonly BindableProperty ItemSelectedScaleProperty =
			BindableProperty.Create(nameof(ItemSelectedScale), typeof(double), typeof(RadListView), 1d);

		public static readonly BindableProperty DisplayFastModeProperty =
			BindableProperty.Create(nameof(DisplayFastMode), typeof(bool), typeof(RadListView), false);

		private readonly StackLayout _root;

		public RadListView()
		{
			SelectedItems = new ObservableCollection<object>();
			SelectedItems.CollectionChanged += OnSelectedItemsCollectionChanged;
			_root = new StackLayout { Spacing = 0 };
			Content = _root;
		}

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

		public object SelectedItem
		{
			get => GetValue(SelectedItemProperty);
			set => SetValue(SelectedItemProperty, value);
		}

		/// <summary>The selected items; with single selection at most one.</summary>
		public ObservableCollection<object> SelectedItems { get; }

		public SelectionMode SelectionMode
		{
			get => (SelectionMode)GetValue(SelectionModeProperty);
			set => SetValue(SelectionModeProperty, value);
		}

		public ListViewLayoutBase LayoutDefinition
		{
			get => (ListViewLayoutBase)GetValue(LayoutDefinitionProperty);
			set => SetValue(LayoutDefinitionProperty, value);
		}

		public object Header
		{
			get => GetValue(HeaderProperty);
			set => SetValue(HeaderProperty, value);
		}

		public ListViewItemStyle ItemStyle
		{
			get => (ListViewItemStyle)GetValue(ItemStyleProperty);
			set => SetValue(ItemStyleProperty, value);
		}

		public ListViewItemStyle SelectedItemStyle
		{
			get => (ListViewItemStyle)GetValue(SelectedItemStyleProperty);
			set => SetValue(SelectedItemStyleProperty, value);
		}

		public double ItemPressedScale
		{
			get => (double)GetValue(ItemPressedScaleProperty);
			set => SetValue(ItemPressedScaleProperty, value);
		}

		public double ItemSelectedScale
		{
			get => (double)GetValue(ItemSelectedScaleProperty);
			set => SetValue(ItemSelectedScaleProperty, value);
		}

		public bool DisplayFastMode
		{
			get => (bool)GetValue(DisplayFastModeProperty);
			set => SetValue(DisplayFastModeProperty, value);
		}

		/// <summary>
		/// Every item is on the screen already: there is nothing to scroll.
		/// </summary>
		public void ScrollItemIntoView(object item)
		{
		}

		protected virtual void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		}

		private void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
		{
			if (oldSource is INotifyCollectionChanged oldCollection)
				oldCollection.CollectionChanged -= ItemsSourceOnCollectionChanged;
			if (newSource is INotifyCollectionChanged newCollection)
				newCollection.CollectionChanged += ItemsSourceOnCollectionChanged;

			BuildItems();
		}

		private void ItemsSourceOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			BuildItems();
		}

		private void OnSelectedItemChanged(object item)
		{
			if (item == null)
			{
				SelectedItems.Clear();
				return;
			}

			if (SelectedItems.Contains(item))
				return;

			if (SelectionMode != SelectionMode.Multiple)
				SelectedItems.Clear();
			SelectedItems.Add(item);
		}

		private void OnItemTapped(object item)
		{
			if (SelectionMode == SelectionMode.None)
				return;

			if (SelectionMode == SelectionMode.Multiple && SelectedItems.Contains(item))
			{
				SelectedItems.Remove(item);
				SelectedItem = SelectedItems.LastOrDefault();
				return;
			}

			SelectedItem = item;
		}

		private void BuildItems()
		{
			_root.Children.Clear();

			if (Header is View header)
				_root.Children.Add(header);

			var items = ItemsSource?.Cast<object>().ToList();
			if (items == null)
				return;

			if (LayoutDefinition is ListViewGridLayout gridLayout)
			{
				var span = gridLayout.SpanCount < 1 ? 1 : gridLayout.SpanCount;
				var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
				for (var column = 0; column < span; column++)
					grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				for (var i = 0; i < items.Count; i++)
				{
					var view = CreateItemView(items[i]);
					Grid.SetRow(view, i / span);
					Grid.SetColumn(view, i % span);
					grid.Children.Add(view);
				}
				_root.Children.Add(grid);
				return;
			}

			var horizontal = LayoutDefinition is ListViewLinearLayout linearLayout && linearLayout.Orientation == Orientation.Horizontal;
			var list = new StackLayout
			{
				Spacing = 0,
				Orientation = horizontal ? StackOrientation.Horizontal : StackOrientation.Vertical
			};
			foreach (var item in items)
				list.Children.Add(CreateItemView(item));
			_root.Children.Add(list);
		}

		private View CreateItemView(object item)
		{
			var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;

			View view = null;
			if (template != null)
			{
				var content = template.CreateContent();
				if (content is ViewCell cell)
				{
					view = cell.View;
					cell.View = null;
				}
				else
				{
					view = content as View;
				}
			}
			if (view == null)
				view = new Label { Text = item?.ToString() };

			view.BindingContext = item;

			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, args) => OnItemTapped(item);
			view.GestureRecognizers.Add(tap);

			return view;
		}
	}
}
