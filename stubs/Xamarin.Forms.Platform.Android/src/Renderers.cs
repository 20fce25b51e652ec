// Stand-in for Xamarin.Forms.Platform.Android's renderers: plain base classes that keep their Xamarin.Forms element and a
// native control, and call the On... methods that subclasses override. Nothing is drawn.
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }

		public TElement NewElement { get; }
	}

	public interface IVisualElementRenderer : IRegisterable, IDisposable
	{
		VisualElement Element { get; }

		AView View { get; }

		void SetElement(VisualElement element);

		void UpdateLayout();
	}

	public interface IPopupTrigger
	{
		bool ShowPopupOnFocus { get; set; }
	}

	/// <summary>Which renderer stands for which element.</summary>
	public static class Platform
	{
		private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> s_renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

		public static IVisualElementRenderer GetRenderer(VisualElement bindable)
		{
			return bindable != null && s_renderers.TryGetValue(bindable, out var renderer) ? renderer : null;
		}

		public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value)
		{
			if (bindable == null)
			{
				return;
			}

			s_renderers.Remove(bindable);
			if (value != null)
			{
				s_renderers.Add(bindable, value);
			}
		}
	}

	public class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		public VisualElementRenderer(Context context) : base(context)
		{
		}

		public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element => Element;

		public AView View => this;

		void IVisualElementRenderer.SetElement(VisualElement element)
		{
			SetElement((TElement)element);
		}

		public void SetElement(TElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
			{
				oldElement.PropertyChanged -= OnElementPropertyChanged;
				oldElement.FocusChangeRequested -= OnFocusChangeRequested;
				Platform.SetRenderer(oldElement, null);
			}

			Element = element;
			if (element != null)
			{
				element.PropertyChanged += OnElementPropertyChanged;
				element.FocusChangeRequested += OnFocusChangeRequested;
				Platform.SetRenderer(element, this);
			}

			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
		}

		/// <summary>
		/// Does nothing here, while the Xamarin.Forms renderer lays out its native view at this
		/// call, so no layout ever happens.
		/// </summary>
		public virtual void UpdateLayout()
		{
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
			ElementChanged?.Invoke(this, e);
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		protected virtual void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Element != null)
			{
				Element.PropertyChanged -= OnElementPropertyChanged;
				Element.FocusChangeRequested -= OnFocusChangeRequested;
				Platform.SetRenderer(Element, null);
			}

			base.Dispose(disposing);
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer(Context context) : base(context)
		{
		}

		public TNativeView Control { get; private set; }

		protected virtual TNativeView CreateNativeControl()
		{
			return default;
		}

		protected void SetNativeControl(TNativeView control)
		{
			if (Control != null)
			{
				RemoveView(Control);
			}

			Control = control;
			if (control != null)
			{
				AddView(control);
			}
		}

		/// <summary>The native control is made when the first element arrives.</summary>
		protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
		{
			if (e.NewElement != null && Control == null)
			{
				SetNativeControl(CreateNativeControl());
			}

			base.OnElementChanged(e);
		}

		protected override void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
		{
			if (Control == null)
			{
				return;
			}

			e.Result = true;
			if (e.Focus)
			{
				Control.RequestFocus();
			}
			else
			{
				Control.ClearFocus();
			}
		}
	}

	public abstract class ViewRenderer : ViewRenderer<View, AView>
	{
		protected ViewRenderer(Context context) : base(context)
		{
		}
	}

	public class FormsEditText : global::Android.Widget.EditText
	{
		public FormsEditText(Context context) : base(context)
		{
		}
	}

	public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
	{
		public EntryRenderer(Context context) : base(context)
		{
		}

		protected override FormsEditText CreateNativeControl()
		{
			return new FormsEditText(Context);
		}
	}

	public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
	{
		public EditorRenderer(Context context) : base(context)
		{
		}

		protected override FormsEditText CreateNativeControl()
		{
			return new FormsEditText(Context);
		}
	}

	public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
	{
		public LabelRenderer(Context context) : base(context)
		{
		}

		protected override global::Android.Widget.TextView CreateNativeControl()
		{
			return new global::Android.Widget.TextView(Context);
		}
	}

	public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
	{
		public ListViewRenderer(Context context) : base(context)
		{
		}

		protected override global::Android.Widget.ListView CreateNativeControl()
		{
			return new global::Android.Widget.ListView(Context);
		}
	}

	public class TableViewRenderer : ViewRenderer<TableView, global::Android.Widget.ListView>
	{
		public TableViewRenderer(Context context) : base(context)
		{
		}

		protected override global::Android.Widget.ListView CreateNativeControl()
		{
			return new global::Android.Widget.ListView(Context);
		}
	}

	/// <summary>
	/// Built on VisualElementRenderer here, while the Xamarin.Forms class is a NestedScrollView, so
	/// nothing scrolls and that view's scroll members are absent.
	/// </summary>
	public class ScrollViewRenderer : VisualElementRenderer<ScrollView>
	{
		public ScrollViewRenderer(Context context) : base(context)
		{
		}
	}

	/// <summary>
	/// A bare ViewGroup here, while Xamarin.Forms builds this renderer on a DrawerLayout, so no
	/// flyout pane is built or opened.
	/// </summary>
	public class FlyoutPageRenderer : ViewGroup, IVisualElementRenderer
	{
		public FlyoutPageRenderer(Context context) : base(context)
		{
		}

		public VisualElement Element { get; private set; }

		public AView View => this;

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			Platform.SetRenderer(oldElement, null);
			Element = element;
			Platform.SetRenderer(element, this);
			OnElementChanged(oldElement, element);
		}

		public virtual void UpdateLayout()
		{
		}

		protected virtual void OnElementChanged(VisualElement oldElement, VisualElement newElement)
		{
		}
	}

	/// <summary>Makes the native view of a cell; GetCell keeps the cell and passes its property changes on.</summary>
	public class CellRenderer : IRegisterable
	{
		protected Cell Cell { get; private set; }

		protected View ParentView { get; private set; }

		public AView GetCell(Cell item, AView convertView, ViewGroup parent, Context context)
		{
			if (Cell != null)
			{
				Cell.PropertyChanged -= OnCellPropertyChanged;
			}

			Cell = item;
			ParentView = item?.Parent as View;
			if (item != null)
			{
				item.PropertyChanged += OnCellPropertyChanged;
			}

			return GetCellCore(item, convertView, parent, context);
		}

		protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
		{
			// Gives back the recycled view or an empty ViewGroup, while Xamarin.Forms builds a
			// view that holds the cell's text or content.
			return convertView ?? new ViewGroup(context);
		}

		protected virtual void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}
	}

	public class ViewCellRenderer : CellRenderer
	{
	}

	public static class ColorExtensions
	{
		public static global::Android.Graphics.Color ToAndroid(this Color self)
		{
			if (self.IsDefault)
			{
				return global::Android.Graphics.Color.Transparent;
			}

			return new global::Android.Graphics.Color((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
		}
	}

	public static class AutomationPropertiesProvider
	{
		/// <summary>The item's text, or its automation name when it has no text, as the menu item's title.</summary>
		public static void SetTitleOrContentDescription(this IMenuItem control, MenuItem element)
		{
			if (control == null || element == null)
			{
				return;
			}

			var name = (string)element.GetValue(AutomationProperties.NameProperty);
			control.SetTitle(string.IsNullOrEmpty(element.Text) ? name : element.Text);
			if (!string.IsNullOrEmpty(name))
			{
				control.SetContentDescription(name);
			}
		}
	}

	public interface IImageSourceHandler : IRegisterable
	{
		Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default);
	}

	/// <summary>Reads the image file; null when it is missing or no image.</summary>
	public sealed class FileImageSourceHandler : IImageSourceHandler
	{
		public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
		{
			var file = (imagesource as FileImageSource)?.File;
			// Only a path to an existing file is read, while Xamarin.Forms also looks the name up
			// among the app's drawable resources; such a name gives null here.
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
			{
				return null;
			}

			var bytes = await File.ReadAllBytesAsync(file, cancelationToken);
			return await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length);
		}
	}

	/// <summary>Reads the image stream; null when there is none or it holds no image.</summary>
	public sealed class StreamImagesourceHandler : IImageSourceHandler
	{
		public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
		{
			if (!(imagesource is StreamImageSource streamSource) || streamSource.Stream == null)
			{
				return null;
			}

			using (var stream = await streamSource.Stream(cancelationToken))
			{
				if (stream == null)
				{
					return null;
				}

				using (var memory = new MemoryStream())
				{
					await stream.CopyToAsync(memory, cancelationToken);
					var bytes = memory.ToArray();
					return await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length);
				}
			}
		}
	}

	/// <summary>No fonts are drawn: null.</summary>
	public sealed class FontImageSourceHandler : IImageSourceHandler
	{
		public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default)
		{
			// Xamarin.Forms draws the font's glyph into a bitmap instead.
			return Task.FromResult<Bitmap>(null);
		}
	}
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
	public class ButtonRenderer : ViewRenderer<Button, AndroidX.AppCompat.Widget.AppCompatButton>
	{
		public ButtonRenderer(Context context) : base(context)
		{
		}

		protected override AndroidX.AppCompat.Widget.AppCompatButton CreateNativeControl()
		{
			return new AndroidX.AppCompat.Widget.AppCompatButton(Context);
		}
	}

	public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
	{
		public PickerRenderer(Context context) : base(context)
		{
		}

		protected override global::Android.Widget.EditText CreateNativeControl()
		{
			return new global::Android.Widget.EditText(Context);
		}
	}

	public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
	{
		public NavigationPageRenderer(Context context) : base(context)
		{
		}
	}
}
