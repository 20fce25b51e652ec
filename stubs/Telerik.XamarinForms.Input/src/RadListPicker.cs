// Stand-in for Telerik's RadListPicker: shows its DisplayTemplate; ToggleCommand opens or closes the list of ItemsSource (through ItemTemplate), and a tapped item becomes SelectedItem.
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
	public class RadListPicker : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadListPicker),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListPicker)bindable).UpdateItems());

		public static readonly BindableProperty SelectedItemProperty =
			BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(RadListPicker), null, BindingMode.TwoWay);

		public static readonly BindableProperty ItemTemplateProperty =
			BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RadListPicker),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListPicker)bindable).UpdateItems());

		public static readonly BindableProperty DisplayTemplateProperty =
			BindableProperty.Create(nameof(DisplayTemplate), typeof(ControlTemplate), typeof(RadListPicker),
				propertyChanged: (bindable, oldValue, newValue) => ((RadListPicker)bindable)._display.ControlTemplate = (ControlTemplate)newValue);

		public static readonly BindableProperty BorderThicknessProperty =
			BindableProperty.Create(nameof(BorderThickness), typeof(Thickness), typeof(RadListPicker), default(Thickness));

		public static readonly BindableProperty IsPopupOpenProperty =
			BindableProperty.Create(nameof(IsPopupOpen), typeof(bool), typeof(RadListPicker), false, BindingMode.TwoWay,
				propertyChanged: (bindable, oldValue, newValue) => ((RadListPicker)bindable).UpdateItems());

		private readonly DisplayView _display;
		private readonly StackLayout _items;

		public RadListPicker()
		{
			ToggleCommand = new Command(() => IsPopupOpen = !IsPopupOpen);
			_display = new DisplayView { ToggleCommand = ToggleCommand };
			// Telerik's RadListPicker shows its list in a popup over the page, but this stub
			// places the list in its own layout below the display, so opening it makes the picker
			// taller and pushes down whatever follows it.
			_items = new StackLayout { Spacing = 0, IsVisible = false };
			Content = new StackLayout { Spacing = 0, Children = { _display, _items } };
		}

		public IEnumerable ItemsSource
		{
			get => (IEnumerable)GetValue(ItemsSourceProperty);
			set => SetValue(ItemsSourceProperty, value);
		}

		public object SelectedItem
		{
			get => GetValue(SelectedItemProperty);
			set => SetValue(SelectedItemProperty, value);
		}

		public DataTemplate ItemTemplate
		{
			get => (DataTemplate)GetValue(ItemTemplateProperty);
			set => SetValue(ItemTemplateProperty, value);
		}

		public ControlTemplate DisplayTemplate
		{
			get => (ControlTemplate)GetValue(DisplayTemplateProperty);
			set => SetValue(DisplayTemplateProperty, value);
		}

		public Thickness BorderThickness
		{
			get => (Thickness)GetValue(BorderThicknessProperty);
			set => SetValue(BorderThicknessProperty, value);
		}

		public bool IsPopupOpen
		{
			get => (bool)GetValue(IsPopupOpenProperty);
			set => SetValue(IsPopupOpenProperty, value);
		}

		/// <summary>Opens or closes the list; the display template binds to it.</summary>
		public ICommand ToggleCommand { get; }

		private void UpdateItems()
		{
			_items.Children.Clear();
			_items.IsVisible = IsPopupOpen;
			if (!IsPopupOpen || ItemsSource == null)
				return;

			foreach (var item in ItemsSource.Cast<object>())
			{
				View view = null;
				if (ItemTemplate != null)
				{
					var content = ItemTemplate.CreateContent();
					view = content as View ?? (content as ViewCell)?.View;
				}
				if (view == null)
					view = new Label { Text = item?.ToString() };

				view.BindingContext = item;
				var tap = new TapGestureRecognizer();
				tap.Tapped += (sender, args) =>
				{
					SelectedItem = item;
					IsPopupOpen = false;
				};
				view.GestureRecognizers.Add(tap);
				_items.Children.Add(view);
			}
		}

		/// <summary>
		/// The templated part that shows DisplayTemplate; its template binds ToggleCommand.
		/// </summary>
		private sealed class DisplayView : TemplatedView
		{
			public static readonly BindableProperty ToggleCommandProperty =
				BindableProperty.Create(nameof(ToggleCommand), typeof(ICommand), typeof(DisplayView));

			public ICommand ToggleCommand
			{
				get => (ICommand)GetValue(ToggleCommandProperty);
				set => SetValue(ToggleCommandProperty, value);
			}
		}
	}
}
