// Stand-in for Telerik's RadExpander: shows its Header and, while IsExpanded, its Content below it.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
	[ContentProperty(nameof(Content))]
	public class RadExpander : StackLayout
	{
		public static readonly BindableProperty HeaderProperty =
			BindableProperty.Create(nameof(Header), typeof(ExpanderHeader), typeof(RadExpander),
				propertyChanged: (bindable, oldValue, newValue) => ((RadExpander)bindable).OnHeaderChanged((ExpanderHeader)oldValue, (ExpanderHeader)newValue));

		public static readonly BindableProperty ContentProperty =
			BindableProperty.Create(nameof(Content), typeof(View), typeof(RadExpander),
				propertyChanged: (bindable, oldValue, newValue) => ((RadExpander)bindable).UpdateChildren());

		public static readonly BindableProperty IsExpandedProperty =
			BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(RadExpander), false, BindingMode.TwoWay,
				propertyChanged: (bindable, oldValue, newValue) => ((RadExpander)bindable).UpdateChildren());

		private readonly TapGestureRecognizer _headerTap;

		public RadExpander()
		{
			Spacing = 0;
			_headerTap = new TapGestureRecognizer();
			_headerTap.Tapped += (sender, args) =>
			{
				if (IsEnabled)
					IsExpanded = !IsExpanded;
			};
		}

		public ExpanderHeader Header
		{
			get => (ExpanderHeader)GetValue(HeaderProperty);
			set => SetValue(HeaderProperty, value);
		}

		public View Content
		{
			get => (View)GetValue(ContentProperty);
			set => SetValue(ContentProperty, value);
		}

		public bool IsExpanded
		{
			get => (bool)GetValue(IsExpandedProperty);
			set => SetValue(IsExpandedProperty, value);
		}

		private void OnHeaderChanged(ExpanderHeader oldHeader, ExpanderHeader newHeader)
		{
			oldHeader?.GestureRecognizers.Remove(_headerTap);
			newHeader?.GestureRecognizers.Add(_headerTap);
			UpdateChildren();
		}

		/// <summary>
		/// Content is added or removed at once, because this stub has no expand or collapse
		/// animation, unlike Telerik's RadExpander, which animates the change.
		/// </summary>
		private void UpdateChildren()
		{
			Children.Clear();
			if (Header != null)
				Children.Add(Header);
			if (IsExpanded && Content != null)
				Children.Add(Content);
		}
	}
}
