// Stand-in for Mono.Android's Android.Widget and Android.Text: text views, edit texts, buttons, image views and toasts as
// plain objects. Toast.Show() raises Toast.Shown, where a host can show the toast's text.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Text
{
	public enum HyphenationFrequency
	{
		None = 0,
		Normal = 1,
		Full = 2,
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
		{
			Text = text;
			Start = start;
			BeforeCount = before;
			AfterCount = after;
		}

		public IEnumerable<char> Text { get; }

		public int Start { get; }

		public int BeforeCount { get; }

		public int AfterCount { get; }
	}
}

namespace Android.Widget
{
	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	public class TextView : View
	{
		private readonly Drawable[] _compoundDrawables = new Drawable[4];
		private string _text = string.Empty;

		public TextView(Context context) : base(context)
		{
		}

		protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

		public enum BufferType
		{
			Normal = 0,
			Spannable = 1,
			Editable = 2,
		}

		public string Text
		{
			get => _text;
			set => SetText(value, BufferType.Normal);
		}

		public float TextSize { get; set; } = 14f;

		public Color CurrentTextColor { get; private set; } = Color.Black;

		public Android.Text.HyphenationFrequency HyphenationFrequency { get; set; }

		public bool AllCaps { get; private set; }

		public bool SelectAllOnFocus { get; private set; }

		public void SetText(string text, BufferType type)
		{
			var before = _text;
			_text = text ?? string.Empty;
			TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(_text, 0, before.Length, _text.Length));
		}

		public void SetTextColor(Color color)
		{
			CurrentTextColor = color;
		}

		public void SetAllCaps(bool allCaps)
		{
			AllCaps = allCaps;
		}

		public void SetSelectAllOnFocus(bool selectAllOnFocus)
		{
			SelectAllOnFocus = selectAllOnFocus;
		}

		/// <summary>
		/// The cursor drawable is ignored in this stub, where Android uses it for the edit cursor.
		/// </summary>
		public void SetTextCursorDrawable(int drawable)
		{
		}

		/// <summary>Left, top, right and bottom drawables.</summary>
		public Drawable[] GetCompoundDrawables()
		{
			return (Drawable[])_compoundDrawables.Clone();
		}

		public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
		{
			_compoundDrawables[0] = WithIntrinsicBounds(left);
			_compoundDrawables[1] = WithIntrinsicBounds(top);
			_compoundDrawables[2] = WithIntrinsicBounds(right);
			_compoundDrawables[3] = WithIntrinsicBounds(bottom);
		}

		public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom)
		{
			SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);
		}

		/// <summary>Resource ids: the stand-in has no drawables, so every side is cleared.</summary>
		public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
		{
			SetCompoundDrawablesWithIntrinsicBounds(null, null, null, null);
		}

		private static Drawable WithIntrinsicBounds(Drawable drawable)
		{
			drawable?.SetBounds(0, 0, Math.Max(0, drawable.IntrinsicWidth), Math.Max(0, drawable.IntrinsicHeight));
			return drawable;
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}

		protected EditText(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// This does nothing, so no text is selected. Android selects all of the text.
		/// </summary>
		public void SelectAll()
		{
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public Drawable Drawable { get; private set; }

		public void SetImageDrawable(Drawable drawable)
		{
			Drawable = drawable;
		}

		public void SetColorFilter(Color color)
		{
			// Only the current drawable is filtered, and nothing happens when none is set. Android
			// keeps the filter on the view and applies it to drawables set later.
			Drawable?.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
		}
	}

	public class Toast : Java.Lang.Object
	{
		public Toast(Context context)
		{
			Context = context;
		}

		/// <summary>Raised by Show(); the stand-in's window for toasts.</summary>
		public static event EventHandler Shown;

		public Context Context { get; }

		public View View { get; set; }

		public ToastLength Duration { get; set; }

		public void Show()
		{
			Shown?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Android.Widget
{
	public class ListView : ViewGroup
	{
		public ListView(Context context) : base(context)
		{
		}
	}
}
