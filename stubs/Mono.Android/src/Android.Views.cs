// Stand-in for Mono.Android's Android.Views and Android.Views.InputMethods: views as plain objects (no drawing, no
// window), menus, action modes, key and touch events, the window manager and the input method manager (no soft keyboard).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	[Flags]
	public enum ShowAsAction
	{
		Never = 0,
		IfRoom = 1,
		Always = 2,
		WithText = 4,
		CollapseActionView = 8,
	}

	public enum Keycode
	{
		Back = 4,
		Enter = 66,
		Menu = 82,
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1,
	}

	[Flags]
	public enum KeyEventFlags
	{
		LongPress = 128,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}

	public enum TrimMemory
	{
		RunningModerate = 5,
		RunningLow = 10,
		RunningCritical = 15,
		UiHidden = 20,
		Background = 40,
		Moderate = 60,
		Complete = 80,
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code) : this(0, 0, action, code, 0)
		{
		}

		public KeyEvent(long downTime, long eventTime, KeyEventActions action, Keycode code, int repeat)
		{
			Action = action;
			KeyCode = code;
			RepeatCount = repeat;
		}

		public KeyEventActions Action { get; }

		public Keycode KeyCode { get; }

		public int RepeatCount { get; }

		public KeyEventFlags Flags { get; private set; }

		public bool IsLongPress => (Flags & KeyEventFlags.LongPress) != 0;

		public static KeyEvent ChangeFlags(KeyEvent e, KeyEventFlags flags)
		{
			return new KeyEvent(0, 0, e.Action, e.KeyCode, e.RepeatCount) { Flags = flags };
		}
	}

	public class MotionEvent : Java.Lang.Object
	{
		private readonly float _x;
		private readonly float _y;

		private MotionEvent(MotionEventActions action, float x, float y)
		{
			Action = action;
			_x = x;
			_y = y;
		}

		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
		{
			return new MotionEvent(action, x, y);
		}

		public MotionEventActions Action { get; }

		public float RawX => _x;

		public float RawY => _y;

		/// <summary>
		/// RawX and RawY equal GetX and GetY in this stub. On Android, GetX and GetY are relative
		/// to the view, while the raw values are screen coordinates.
		/// </summary>
		public float GetX()
		{
			return _x;
		}

		public float GetY()
		{
			return _y;
		}
	}

	/// <summary>A view as a plain object: bounds, padding, focus, background and the events code listens to.</summary>
	public class View : Java.Lang.Object
	{
		private IOnTouchListener _touchListener;

		public View(Context context)
		{
			Context = context;
		}

		protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler Click;

		public event EventHandler<LongClickEventArgs> LongClick;

		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public event EventHandler<TouchEventArgs> Touch;

		public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

		public Context Context { get; }

		public int Id { get; set; }

		public ViewGroup Parent { get; internal set; }

		public View RootView => Parent?.RootView ?? this;

		public int Left { get; private set; }

		public int Top { get; private set; }

		public int Right { get; private set; }

		public int Bottom { get; private set; }

		public int Width => Right - Left;

		public int Height => Bottom - Top;

		public int PaddingLeft { get; private set; }

		public int PaddingTop { get; private set; }

		public int PaddingRight { get; private set; }

		public int PaddingBottom { get; private set; }

		public bool HasFocus { get; private set; }

		public Drawable Background { get; set; }

		public ViewStates Visibility { get; set; }

		/// <summary>
		/// This is always null in this stub, even once the view is attached. Android gives the
		/// window's token for an attached view.
		/// </summary>
		public IBinder WindowToken => null;

		/// <summary>The view's position summed up through its parents; the root stands at the screen's origin.</summary>
		public void GetLocationOnScreen(int[] location)
		{
			// Only Left and Top are summed here. Scroll offsets, translations and the window's own
			// position, which Android adds, play no part.
			var parentLocation = new int[2];
			Parent?.GetLocationOnScreen(parentLocation);
			location[0] = parentLocation[0] + Left;
			location[1] = parentLocation[1] + Top;
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		public void Layout(int l, int t, int r, int b)
		{
			var changed = l != Left || t != Top || r != Right || b != Bottom;
			Left = l;
			Top = t;
			Right = r;
			Bottom = b;
			OnLayout(changed, l, t, r, b);
		}

		protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
		{
		}

		public void SetBackground(Drawable background)
		{
			Background = background;
		}

		/// <summary>
		/// The resource id is ignored and the background is cleared, where Android loads the
		/// drawable the id names.
		/// </summary>
		public virtual void SetBackgroundResource(int resid)
		{
			Background = null;
		}

		public virtual void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		/// <summary>
		/// Any view takes focus here, and no other view loses it. Android refuses views that are
		/// not focusable and moves focus away from the view that held it.
		/// </summary>
		public virtual bool RequestFocus()
		{
			if (!HasFocus)
			{
				HasFocus = true;
				FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
			}

			return true;
		}

		public virtual void ClearFocus()
		{
			if (HasFocus)
			{
				HasFocus = false;
				FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
			}
		}

		public virtual View FindViewById(int id)
		{
			return Id == id ? this : null;
		}

		public T FindViewById<T>(int id) where T : View
		{
			return FindViewTraversal<T>(id);
		}

		protected internal virtual T FindViewTraversal<T>(int id) where T : View
		{
			return FindViewById(id) as T;
		}

		public void SetOnTouchListener(IOnTouchListener listener)
		{
			_touchListener = listener;
		}

		/// <summary>Hands a touch to the listener, the Touch event and OnTouchEvent, in Android's order.</summary>
		public virtual bool DispatchTouchEvent(MotionEvent e)
		{
			if (_touchListener != null && _touchListener.OnTouch(this, e))
			{
				return true;
			}

			if (Touch != null)
			{
				var args = new TouchEventArgs(true, e);
				Touch(this, args);
				if (args.Handled)
				{
					return true;
				}
			}

			return OnTouchEvent(e);
		}

		public virtual bool OnTouchEvent(MotionEvent e)
		{
			return false;
		}

		public virtual bool DispatchKeyEventPreIme(KeyEvent e)
		{
			return false;
		}

		public bool PerformClick()
		{
			Click?.Invoke(this, EventArgs.Empty);
			return Click != null;
		}

		public bool PerformLongClick()
		{
			var args = new LongClickEventArgs(true);
			LongClick?.Invoke(this, args);
			return LongClick != null && args.Handled;
		}

		internal void OnAttachedToWindow()
		{
			ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
		}

		/// <summary>
		/// This reports the view's own size at the origin, where Android gives the window's visible
		/// area in screen coordinates.
		/// </summary>
		public void GetWindowVisibleDisplayFrame(Rect outRect)
		{
			outRect.Set(0, 0, Width, Height);
		}

		public virtual void Draw(Canvas canvas)
		{
		}

		public interface IOnTouchListener : Android.Runtime.IJavaObject
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }

			public MotionEvent Event { get; }
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled)
			{
				Handled = handled;
			}

			public bool Handled { get; set; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus)
			{
				HasFocus = hasFocus;
			}

			public bool HasFocus { get; }
		}

		public class ViewAttachedToWindowEventArgs : EventArgs
		{
			public ViewAttachedToWindowEventArgs(View attachedView)
			{
				AttachedView = attachedView;
			}

			public View AttachedView { get; }
		}
	}

	public class ViewGroup : View
	{
		private readonly List<View> _children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;

		public int ChildCount => _children.Count;

		public View GetChildAt(int index)
		{
			return index >= 0 && index < _children.Count ? _children[index] : null;
		}

		/// <summary>
		/// This stub does not check whether the child already has a parent. Android throws for such
		/// a child.
		/// </summary>
		public virtual void AddView(View child)
		{
			_children.Add(child);
			child.Parent = this;
			ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
		}

		public virtual void RemoveView(View child)
		{
			if (_children.Remove(child))
			{
				child.Parent = null;
			}
		}

		public override View FindViewById(int id)
		{
			return base.FindViewById(id) ?? _children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
		}

		protected internal override T FindViewTraversal<T>(int id)
		{
			return base.FindViewTraversal<T>(id) ?? _children.Select(c => c.FindViewTraversal<T>(id)).FirstOrDefault(v => v != null);
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public class ChildViewAddedEventArgs : EventArgs
		{
			public ChildViewAddedEventArgs(View parent, View child)
			{
				Parent = parent;
				Child = child;
			}

			public View Parent { get; }

			public View Child { get; }
		}
	}

	/// <summary>
	/// Views made from a layout resource. The stand-in has no layout files: a child asked for by id is made then, of the
	/// type asked for, so code that fills an inflated layout runs as on a device.
	/// </summary>
	internal sealed class InflatedLayout : ViewGroup
	{
		public InflatedLayout(Context context, int layoutId) : base(context)
		{
			LayoutId = layoutId;
		}

		public int LayoutId { get; }

		public override View FindViewById(int id)
		{
			return FindViewTraversal<View>(id);
		}

		protected internal override T FindViewTraversal<T>(int id)
		{
			if (id == Id)
			{
				return this as T;
			}

			for (var i = 0; i < ChildCount; i++)
			{
				if (GetChildAt(i).Id == id)
				{
					return GetChildAt(i) as T;
				}
			}

			// T needs a public constructor taking a Context, or this throws. Android returns null
			// for an id its layout lacks.
			var child = (T)Activator.CreateInstance(typeof(T), Context);
			child.Id = id;
			AddView(child);
			return child;
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		private readonly Context _context;

		public LayoutInflater(Context context)
		{
			_context = context;
		}

		/// <summary>
		/// The inflated view is returned even when root is given. In that case Android attaches the
		/// layout to root and returns root.
		/// </summary>
		public View Inflate(int resource, ViewGroup root)
		{
			var view = new InflatedLayout(_context, resource);
			root?.AddView(view);
			return view;
		}
	}

	public interface IMenuItem : Android.Runtime.IJavaObject
	{
		int ItemId { get; }

		string Title { get; }

		bool IsEnabled { get; }

		Drawable Icon { get; }

		View ActionView { get; }

		IMenuItem SetEnabled(bool enabled);

		IMenuItem SetIcon(Drawable icon);

		IMenuItem SetIcon(int iconRes);

		IMenuItem SetTitle(string title);

		IMenuItem SetContentDescription(string contentDescription);

		IMenuItem SetActionView(View view);

		void SetShowAsAction(ShowAsAction actionEnum);
	}

	public interface IMenu : Android.Runtime.IJavaObject
	{
		IMenuItem Add(int groupId, int itemId, int order, string title);

		void Clear();

		int Size();

		IMenuItem GetItem(int index);
	}

	/// <summary>A menu as a list of items, in the order they were added.</summary>
	public class Menu : Java.Lang.Object, IMenu
	{
		private readonly List<IMenuItem> _items = new List<IMenuItem>();

		/// <summary>
		/// groupId and order are ignored, so items keep the order they were added in. Android sorts
		/// them by order.
		/// </summary>
		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			var item = new Item(itemId, title);
			_items.Add(item);
			return item;
		}

		public void Clear()
		{
			_items.Clear();
		}

		public int Size()
		{
			return _items.Count;
		}

		public IMenuItem GetItem(int index)
		{
			return _items[index];
		}

		private sealed class Item : Java.Lang.Object, IMenuItem
		{
			public Item(int itemId, string title)
			{
				ItemId = itemId;
				Title = title;
			}

			public int ItemId { get; }

			public string Title { get; private set; }

			public string ContentDescription { get; private set; }

			public bool IsEnabled { get; private set; } = true;

			public Drawable Icon { get; private set; }

			public View ActionView { get; private set; }

			public IMenuItem SetEnabled(bool enabled)
			{
				IsEnabled = enabled;
				return this;
			}

			public IMenuItem SetIcon(Drawable icon)
			{
				Icon = icon;
				return this;
			}

			/// <summary>
			/// The icon resource is ignored and Icon keeps its value, where Android loads the
			/// drawable.
			/// </summary>
			public IMenuItem SetIcon(int iconRes)
			{
				return this;
			}

			public IMenuItem SetTitle(string title)
			{
				Title = title;
				return this;
			}

			public IMenuItem SetContentDescription(string contentDescription)
			{
				ContentDescription = contentDescription;
				return this;
			}

			public IMenuItem SetActionView(View view)
			{
				ActionView = view;
				return this;
			}

			public void SetShowAsAction(ShowAsAction actionEnum)
			{
			}
		}
	}

	/// <summary>A contextual action mode: its menu stays until Finish() hands the mode back to the callback.</summary>
	public class ActionMode : Java.Lang.Object
	{
		private readonly ICallback _callback;
		private bool _finished;

		internal ActionMode(ICallback callback)
		{
			_callback = callback;
		}

		public IMenu Menu { get; } = new Menu();

		public void Finish()
		{
			if (_finished)
			{
				return;
			}

			_finished = true;
			_callback.OnDestroyActionMode(this);
		}

		public interface ICallback : Android.Runtime.IJavaObject
		{
			bool OnActionItemClicked(ActionMode mode, IMenuItem item);

			bool OnCreateActionMode(ActionMode mode, IMenu menu);

			bool OnPrepareActionMode(ActionMode mode, IMenu menu);

			void OnDestroyActionMode(ActionMode mode)
			{
			}
		}
	}

	public class Window : Java.Lang.Object
	{
		internal Window(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public Color StatusBarColor { get; private set; }

		public void SetStatusBarColor(Color color)
		{
			StatusBarColor = color;
		}
	}

	public class Display : Java.Lang.Object
	{
	}

	public class WindowMetrics : Java.Lang.Object
	{
	}

	public interface IViewManager : Android.Runtime.IJavaObject
	{
		void AddView(View view, ViewGroup.LayoutParams @params);

		void RemoveView(View view);

		void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
	}

	public interface IWindowManager : IViewManager
	{
		Display DefaultDisplay { get; }

		WindowMetrics CurrentWindowMetrics { get; }

		bool IsCrossWindowBlurEnabled { get; }

		WindowMetrics MaximumWindowMetrics { get; }

		void RemoveViewImmediate(View view);

		void AddCrossWindowBlurEnabledListener(Java.Util.Concurrent.IExecutor executor, Java.Util.Functions.IConsumer listener);

		void AddCrossWindowBlurEnabledListener(Java.Util.Functions.IConsumer listener);

		void RemoveCrossWindowBlurEnabledListener(Java.Util.Functions.IConsumer listener);
	}

	/// <summary>The window service: windows added here are kept in a list; nothing is shown.</summary>
	internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
	{
		private readonly List<View> _views = new List<View>();

		public Display DefaultDisplay { get; } = new Display();

		public WindowMetrics CurrentWindowMetrics { get; } = new WindowMetrics();

		public bool IsCrossWindowBlurEnabled => false;

		public WindowMetrics MaximumWindowMetrics => CurrentWindowMetrics;

		/// <summary>
		/// A view already in the list is added again without a check here. Android throws for a
		/// view already added to the window manager.
		/// </summary>
		public void AddView(View view, ViewGroup.LayoutParams @params)
		{
			_views.Add(view);
			view?.OnAttachedToWindow();
		}

		public void RemoveView(View view)
		{
			_views.Remove(view);
		}

		public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params)
		{
		}

		public void RemoveViewImmediate(View view)
		{
			_views.Remove(view);
		}

		public void AddCrossWindowBlurEnabledListener(Java.Util.Concurrent.IExecutor executor, Java.Util.Functions.IConsumer listener)
		{
		}

		public void AddCrossWindowBlurEnabledListener(Java.Util.Functions.IConsumer listener)
		{
		}

		public void RemoveCrossWindowBlurEnabledListener(Java.Util.Functions.IConsumer listener)
		{
		}
	}
}

namespace Android.Views.InputMethods
{
	[Flags]
	public enum HideSoftInputFlags
	{
		None = 0,
		ImplicitOnly = 1,
		NotAlways = 2,
	}

	[Flags]
	public enum ShowFlags
	{
		Implicit = 1,
		Forced = 2,
	}

	public enum ImeAction
	{
		None = 1,
		Go = 2,
		Search = 3,
		Send = 4,
		Next = 5,
		Done = 6,
	}

	/// <summary>The host has no soft keyboard: requests to show or hide it change nothing.</summary>
	public class InputMethodManager : Java.Lang.Object
	{
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
		{
			return false;
		}

		public void ShowSoftInputFromInputMethod(IBinder token, ShowFlags flags)
		{
		}

		public bool ShowSoftInput(View view, ShowFlags flags)
		{
			return false;
		}
	}
}
