/*
 * A Xamarin.Forms list control built on the shared service-request list, adding bindable settings
 * for separators, title style and group headers. The constructor compresses the layout of
 * MainStack and MainGrid once the XAML is loaded. When a non-null binding context arrives, it
 * applies swipe helper visibility and title style, and maps the grouped separator setting onto the
 * inner ListView. TitleStyle changes also reapply the title style at once.
 */
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServiceRequestListView : CYLATRO.MobileApp.Shared.Xamarin.CustomControls.ServiceRequestListView
	{
		/// <summary>
		/// Only None versus any other value matters when applied to the inner ListView.
		/// </summary>
		public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Create(
		  nameof(SeparatorVisibility),
		  typeof(GroupedSeparatorVisibility),
		  typeof(ServiceRequestListView),
		  GroupedSeparatorVisibility.BetweenAllItems,
		  defaultBindingMode: BindingMode.OneWay);

		public static readonly BindableProperty TitleStyleProperty = BindableProperty.Create(
			nameof(TitleStyle),
			typeof(Style),
			typeof(ServiceRequestListView),
			defaultBindingMode: BindingMode.OneWay);

		public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(
			nameof(GroupHeaderTemplate),
			typeof(DataTemplate),
			typeof(ServiceRequestListView),
			defaultBindingMode: BindingMode.OneWay);

		public ServiceRequestListView()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since MainStack and MainGrid exist only after the
			// XAML is loaded.
			MainStack.SetToCompressedLayout();
			MainGrid.SetToCompressedLayout();
		}

		/// <summary>
		/// Not bindable, and read only on a binding context change, so a later change waits until
		/// then.
		/// </summary>
		public bool IsSwipeHelperVisible { get; set; }

		public GroupedSeparatorVisibility SeparatorVisibility
		{
			get => (GroupedSeparatorVisibility)GetValue(SeparatorVisibilityProperty);
			set => SetValue(SeparatorVisibilityProperty, value);
		}

		/// <summary>
		/// Header row of each group; a list given one shows its items grouped.
		/// </summary>
		public DataTemplate GroupHeaderTemplate
		{
			get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
			set => SetValue(GroupHeaderTemplateProperty, value);
		}

		public Style TitleStyle
		{
			get => (Style)GetValue(TitleStyleProperty);
			set => SetValue(TitleStyleProperty, value);
		}

		/// <summary>
		/// Hands the XAML-defined ListView to the base class.
		/// </summary>
		public override ListView GetListView()
		{
			return ListView;
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// A null context skips the updates and keeps the previous settings.
			if (BindingContext != null)
			{
				UpdateSwipeHelperVisibility();
				UpdateTitleStyle();
				// Every value except None becomes Default.
				ListView.SeparatorVisibility = SeparatorVisibility == GroupedSeparatorVisibility.None
					? global::Xamarin.Forms.SeparatorVisibility.None
					: global::Xamarin.Forms.SeparatorVisibility.Default;
			}
		}

		private void UpdateSwipeHelperVisibility()
		{
			// Shown only on UWP and only when IsSwipeHelperVisible is true.
			SwipeHelper.IsVisible = Device.RuntimePlatform == Device.UWP && IsSwipeHelperVisible;
		}

		private void UpdateTitleStyle()
		{
			if (TitleStyle != null)
			{
				TitleLabel.Style = TitleStyle;
			}
			else
			{
				// With no TitleStyle, falls back to the ServiceListTitleLabel resource, tracked
				// dynamically so later resource changes still apply.
				TitleLabel.SetDynamicResource(StyleProperty, "ServiceListTitleLabel");
			}
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			// Only TitleStyle reacts live; SeparatorVisibility changes wait for the next binding
			// context change.
			if (propertyName == TitleStyleProperty.PropertyName)
			{
				UpdateTitleStyle();
			}
		}
	}
}
