// Stand-in for AndroidX (Xamarin.AndroidX.AppCompat, .Core, .VectorDrawable): the activity base, the toolbar, the search
// view, and the compat helpers for drawables. The stand-in has no drawable resources: an id gives a plain drawable.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace AndroidX.AppCompat.App
{
	public class AppCompatActivity : Android.App.Activity
	{
		public AppCompatActivity()
		{
		}

		protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}

namespace AndroidX.AppCompat.Widget
{
	public class AppCompatButton : Android.Widget.Button
	{
		public AppCompatButton(Context context) : base(context)
		{
		}
	}

	public class Toolbar : ViewGroup
	{
		public Toolbar(Context context) : base(context)
		{
		}

		public event EventHandler<NavigationClickEventArgs> NavigationClick;

		public IMenu Menu { get; } = new Menu();

		public void PerformNavigationClick()
		{
			NavigationClick?.Invoke(this, new NavigationClickEventArgs(this));
		}

		public class NavigationClickEventArgs : EventArgs
		{
			public NavigationClickEventArgs(View view)
			{
				View = view;
			}

			public View View { get; }
		}
	}

	/// <summary>A search box: query text goes to the listener on change and on submit.</summary>
	public class SearchView : ViewGroup
	{
		private IOnQueryTextListener _listener;
		private string _query = string.Empty;

		public SearchView(Context context) : base(context)
		{
		}

		public string QueryHint { get; set; }

		public int ImeOptions { get; set; }

		public int InputType { get; set; }

		public int MaxWidth { get; set; }

		public string Query => _query;

		public void SetOnQueryTextListener(IOnQueryTextListener listener)
		{
			_listener = listener;
		}

		public void SetQuery(string query, bool submit)
		{
			_query = query ?? string.Empty;
			_listener?.OnQueryTextChange(_query);
			if (submit)
			{
				// Unlike AndroidX, which submits only a non-empty query, this stub also submits an
				// empty one.
				_listener?.OnQueryTextSubmit(_query);
			}
		}

		public interface IOnQueryTextListener : Android.Runtime.IJavaObject
		{
			bool OnQueryTextChange(string newText);

			bool OnQueryTextSubmit(string query);
		}
	}
}

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		public static global::Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
		{
			return new global::Android.Graphics.Drawables.GradientDrawable();
		}
	}
}

namespace AndroidX.Core.Graphics.Drawable
{
	public static class DrawableCompat
	{
		public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable)
		{
			return drawable;
		}

		public static void SetTintList(global::Android.Graphics.Drawables.Drawable drawable, ColorStateList tint)
		{
			if (drawable != null && tint != null)
			{
				// AndroidX applies the whole tint list, choosing the color by the drawable's
				// state, and a null tint clears the tint. This stub uses only the default color
				// and leaves the drawable unchanged when the tint is null.
				drawable.SetColorFilter(tint.DefaultColor, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
			}
		}
	}
}

namespace AndroidX.VectorDrawable.Graphics.Drawable
{
	public class VectorDrawableCompat : global::Android.Graphics.Drawables.Drawable
	{
		private VectorDrawableCompat(int resId)
		{
			ResourceId = resId;
		}

		public int ResourceId { get; }

		public static VectorDrawableCompat Create(Resources res, int resId, Resources.Theme theme)
		{
			return new VectorDrawableCompat(resId);
		}
	}
}
