/*
 * A Telerik RadExpander whose header is built from a caller-supplied view plus an SVG arrow
 * indicator, and whose content height can be capped. Setting HeaderContent builds a horizontal
 * StackLayout holding that view and the indicator, placed first or last by IndicatorPosition. That
 * layout is wrapped in an ExpanderHeader with the app's header style. The indicator image is
 * swapped whenever IsExpanded or IsEnabled changes. Setting MaxContentHeight watches the content's
 * height and pins its HeightRequest to the cap once the measured height reaches it.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using System.ComponentModel;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultExpander : RadExpander
    {
        /// <summary>
        /// IndicatorPosition, IndicatorVerticalPosition and IndicatorMargin are read when the
        /// header is built, so they must be set before HeaderContent to shape it. Later changes do
        /// not rebuild the header, although IndicatorPosition is also read whenever the image is
        /// swapped.
        /// </summary>
        public static readonly BindableProperty IndicatorPositionProperty =
            BindableProperty.Create(
                "IndicatorPosition",
                typeof(ExpandCollapseIndicatorLocation), 
                typeof(DefaultExpander), 
                ExpandCollapseIndicatorLocation.Start);

        public static readonly BindableProperty IndicatorVerticalPositionProperty =
            BindableProperty.Create(
                "IndicatorVerticalPosition",
                typeof(LayoutOptions),
                typeof(DefaultExpander),
                LayoutOptions.Center);

        public static readonly BindableProperty IndicatorMarginProperty =
            BindableProperty.Create("IndicatorMargin", typeof(Thickness), typeof(DefaultExpander));
        
        private View _headerContent;
        /// <summary>
        /// Null until the header is first built, which is why the IsExpanded and IsEnabled branches
        /// check it.
        /// </summary>
        private CachedImage _indicator;

        /// <summary>
        /// Zero or negative means no cap.
        /// </summary>
        private double _maxContentHeight;

        public DefaultExpander()
        {
            // The style comes from application resources at construction, so the
            // "DefaultExpanderStyle" key must exist by then.
            Style = (Style)App.Current.Resources["DefaultExpanderStyle"];
        }

        public double MaxContentHeight
        {
            get => _maxContentHeight;
            set
            {
                _maxContentHeight = value;
                // Only content already present when the value is set is watched; setting the cap
                // before Content subscribes nothing. Removing the handler before adding it keeps
                // repeated sets from subscribing twice.
                if(Content is VisualElement visualContent)
                {
                    SetMaxContentHeight(visualContent);
                    visualContent.PropertyChanged -= ContentLayoutOnPropertyChanged;
                    visualContent.PropertyChanged += ContentLayoutOnPropertyChanged;
                }
            }
        }
        public View HeaderContent {
            get => _headerContent; 
            set { 
                _headerContent = value;
                SetHeader();
            } 
        }

        /// <summary>
        /// Each call creates a new indicator and replaces _indicator, so later image swaps affect
        /// only the most recent header.
        /// </summary>
        protected virtual View GetFullHeaderContent()
        {
            View headerContent = _headerContent;

            var horizontalPosition = IndicatorPosition == ExpandCollapseIndicatorLocation.Start ?
                LayoutOptions.Start : LayoutOptions.End;

            _indicator = new SvgCachedImage
            {
                Style = (Style)App.Current.Resources["DefaultExpanderIndicatorStyle"],
                Margin = IndicatorMargin,
                VerticalOptions = IndicatorVerticalPosition,
                HorizontalOptions = horizontalPosition
            };

            SetIndicatorImage();

            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };

            layout.Children.Add(headerContent);

            // Start inserts the indicator before the header view, and End appends it after.
            if (IndicatorPosition == ExpandCollapseIndicatorLocation.Start) {
                layout.Children.Insert(0, _indicator);
            }
            else {
                layout.Children.Add(_indicator);
            }

            return layout;
        }

        protected virtual Style GetHeaderStyle()
        {
            return (Style)App.Current.Resources["DefaultExpanderHeaderStyle"];
        }

        public ExpandCollapseIndicatorLocation IndicatorPosition
        {
            get => (ExpandCollapseIndicatorLocation)GetValue(IndicatorPositionProperty);
            set => SetValue(IndicatorPositionProperty, value);
        }

        public LayoutOptions IndicatorVerticalPosition
        {
            get => (LayoutOptions)GetValue(IndicatorVerticalPositionProperty);
            set => SetValue(IndicatorVerticalPositionProperty, value);
        }

        public Thickness IndicatorMargin
        {
            get => (Thickness)GetValue(IndicatorMarginProperty);
            set => SetValue(IndicatorMarginProperty, value);
        }

        private void SetIndicatorImage()
        {
            // A disabled expander shows the no-expand image. An enabled one picks by position
            // alone, not by IsExpanded: Start gets arrow up and End gets arrow down, the same
            // pairing OnPropertyChanged uses when collapsed.
            _indicator.Source = IsEnabled == false ?
                    CustomSvgImageSource.FromResource(
                        "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.no_expand-24px.svg") :
                    IndicatorPosition == ExpandCollapseIndicatorLocation.Start ?
                        CustomSvgImageSource.FromResource(
                            "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.arrow_up-12px.svg") :
                        CustomSvgImageSource.FromResource(
                            "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.arrow_down-12px.svg");
        }

        private void SetHeader()
        {
            // Assigning Header replaces any previous header as a whole.
            Header = new ExpanderHeader
            {
                Style = GetHeaderStyle(),
                Content = GetFullHeaderContent()
            };
        }

        private void ContentLayoutOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Height changes matter here; MaxContentHeight attaches this handler to the
            // content.
            if(e.PropertyName == VisualElement.HeightProperty.PropertyName)
            {
                if(Content is VisualElement visualContent)
                {
                    if (IsExpanded)
                    {
                        //Force repaint
                        WidthRequest++;
                        // While expanded, nudging WidthRequest up and back triggers a layout pass
                        // so the expander follows the content's new height.
                        WidthRequest--;
                    }
                    SetMaxContentHeight(visualContent);
                }
            }
        }

        private void SetMaxContentHeight(VisualElement content)
        {
            // With a cap of 200, content measured at 350 gets HeightRequest 200, and content at
            // 120 gets -1, meaning size to fit. A cap of 0 or below always yields -1. Once capped,
            // the measured Height equals the cap, so the comparison keeps returning 200.
            content.HeightRequest = MaxContentHeight <= 0 ? -1 : content.Height >= MaxContentHeight ? MaxContentHeight : -1;
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(IsExpanded))
            {
                if (_indicator != null)
                {
                    // Expanded reverses the collapsed pairing: Start shows arrow down and End
                    // shows arrow up.
                    _indicator.Source = IsExpanded ?
                        IndicatorPosition == ExpandCollapseIndicatorLocation.Start ?
                            CustomSvgImageSource.FromResource(
                                "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.arrow_down-12px.svg") :
                            CustomSvgImageSource.FromResource(
                                "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.arrow_up-12px.svg") :
                        IndicatorPosition == ExpandCollapseIndicatorLocation.Start ?
                            CustomSvgImageSource.FromResource(
                            "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.arrow_up-12px.svg") :
                            CustomSvgImageSource.FromResource(
                            "CYLATRO.WMS.MobileApp.Xamarin.Resources.Expander.arrow_down-12px.svg");
                }
            }
            else if (propertyName == nameof(IsEnabled))
            {
                if (_indicator != null)
                {
                    // Enabling or disabling falls back to SetIndicatorImage, which chooses the
                    // arrow by position only, not by IsExpanded.
                    SetIndicatorImage();
                }
            }
        }
    }
}
