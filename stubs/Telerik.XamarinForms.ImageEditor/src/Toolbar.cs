// Stand-in for Telerik's image editor toolbar and its items; only CommandToolbarItem acts (it raises Tapped), the editing items do nothing here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Telerik.XamarinForms.ImageEditor
{
	public abstract class ImageEditorToolbarItem : ContentView
	{
	}

	[ContentProperty(nameof(Items))]
	public class RadImageEditorToolbar : ContentView
	{
		public static readonly BindableProperty ImageEditorProperty =
			BindableProperty.Create(nameof(ImageEditor), typeof(RadImageEditor), typeof(RadImageEditorToolbar));

		public static readonly BindableProperty IsMultiLineProperty =
			BindableProperty.Create(nameof(IsMultiLine), typeof(bool), typeof(RadImageEditorToolbar), false);

		/// <summary>
		/// AutoGenerateItems is only stored and no items are ever generated, so the toolbar shows
		/// just what is added to Items, whereas Telerik's toolbar fills in its default tools when
		/// this is true.
		/// </summary>
		public static readonly BindableProperty AutoGenerateItemsProperty =
			BindableProperty.Create(nameof(AutoGenerateItems), typeof(bool), typeof(RadImageEditorToolbar), true);

		private readonly StackLayout _layout;

		public RadImageEditorToolbar()
		{
			_layout = new StackLayout { Orientation = StackOrientation.Horizontal };
			Content = _layout;
			var items = new ObservableCollection<ImageEditorToolbarItem>();
			items.CollectionChanged += (sender, args) =>
			{
				if (args.NewItems == null)
					return;
				foreach (ImageEditorToolbarItem item in args.NewItems)
					_layout.Children.Add(item);
			};
			Items = items;
		}

		public IList<ImageEditorToolbarItem> Items { get; }

		public RadImageEditor ImageEditor
		{
			get => (RadImageEditor)GetValue(ImageEditorProperty);
			set => SetValue(ImageEditorProperty, value);
		}

		public bool IsMultiLine
		{
			get => (bool)GetValue(IsMultiLineProperty);
			set => SetValue(IsMultiLineProperty, value);
		}

		public bool AutoGenerateItems
		{
			get => (bool)GetValue(AutoGenerateItemsProperty);
			set => SetValue(AutoGenerateItemsProperty, value);
		}
	}

	public class ResetToolbarItem : ImageEditorToolbarItem
	{
	}

	public class UndoToolbarItem : ImageEditorToolbarItem
	{
	}

	public class RedoToolbarItem : ImageEditorToolbarItem
	{
	}

	public class RotateLeftToolbarItem : ImageEditorToolbarItem
	{
	}

	public class RotateRightToolbarItem : ImageEditorToolbarItem
	{
	}

	public class FlipHorizontalToolbarItem : ImageEditorToolbarItem
	{
	}

	public class FlipVerticalToolbarItem : ImageEditorToolbarItem
	{
	}

	[ContentProperty(nameof(Items))]
	public class TransformsToolbarItem : ImageEditorToolbarItem
	{
		public static readonly BindableProperty AutoGenerateItemsProperty =
			BindableProperty.Create(nameof(AutoGenerateItems), typeof(bool), typeof(TransformsToolbarItem), true);

		public TransformsToolbarItem()
		{
			Items = new List<ImageEditorToolbarItem>();
		}

		public IList<ImageEditorToolbarItem> Items { get; }

		public bool AutoGenerateItems
		{
			get => (bool)GetValue(AutoGenerateItemsProperty);
			set => SetValue(AutoGenerateItemsProperty, value);
		}
	}

	public class CropDefinition : BindableObject
	{
		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(nameof(Text), typeof(string), typeof(CropDefinition));

		/// <summary>"Free", "Original", "Square" or width:height such as "4:3".</summary>
		public string AspectRatio { get; set; }

		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}
	}

	public class CropToolbarItem : ImageEditorToolbarItem
	{
		/// <summary>
		/// CropDefinitions are only kept in a list and offered nowhere, whereas Telerik's crop tool
		/// lets the user choose among them.
		/// </summary>
		public CropToolbarItem()
		{
			CropDefinitions = new List<CropDefinition>();
		}

		public IList<CropDefinition> CropDefinitions { get; }
	}

	public class CommandToolbarItem : ImageEditorToolbarItem
	{
		public CommandToolbarItem()
		{
			var tap = new TapGestureRecognizer();
			tap.Tapped += (sender, args) => Tapped?.Invoke(this, EventArgs.Empty);
			GestureRecognizers.Add(tap);
		}

		public event EventHandler Tapped;
	}
}
