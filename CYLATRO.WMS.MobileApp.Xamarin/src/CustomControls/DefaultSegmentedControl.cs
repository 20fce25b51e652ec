/*
 * Renders a list of strings as a horizontal row of tappable bordered labels and tracks which one
 * is selected. Setting ItemsSource, or a non-null binding context, rebuilds the segments and
 * subscribes to the list's change notifications when it has them, so adding or removing entries
 * rebuilds the row. Tapping a segment writes SelectedIndex, and OnPropertyChanged then recolours
 * every segment. The border, label style and colours all come from Application.Current.Resources,
 * so those keys must be defined in the app.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using FFImageLoading.Svg.Forms;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class DefaultSegmentedControl : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource),
            typeof(IList<string>),
            typeof(DefaultSegmentedControl)
        );

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex),
            typeof(int),
            typeof(DefaultSegmentedControl)
        );

        /// <summary>
        /// First and last segments get mirrored corner rounding and middle segments stay square, so
        /// the row reads as one rounded strip.
        /// </summary>
        private readonly Thickness _radiusFirstElement = new Thickness(4,0,0,4);
        private readonly Thickness _radiusLastElement = new Thickness(0,4,4,0);
        private readonly Thickness _radiusDefaultElement = new Thickness(0);
        
        public IList<string> ItemsSource
        {
            get => (IList<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }
        
        public DefaultSegmentedControl()
        {
            // Zero spacing lets the borders of neighbouring segments touch, and the single
            // auto-height row sizes to the labels.
            ColumnSpacing = 0;
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto});
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext != null)
            {
                SetItemsSource();
            }
        }

        private void SetItemsSource()
        {
            if (ItemsSource != null)
            {
                if (ItemsSource is INotifyCollectionChanged changedCollection)
                {
                    // Detaching before attaching keeps the handler attached once, even though this
                    // runs on every binding-context change and every ItemsSource assignment.
                    changedCollection.CollectionChanged -= ItemsSource_OnCollectionChanged;
                    changedCollection.CollectionChanged += ItemsSource_OnCollectionChanged;
                }
                
                SetItems();
            }
        }
        
        private void SetItems()
        {
            // Clearing first means a null or empty list leaves the grid with no segments.
            Children.Clear();
            if (ItemsSource?.Count > 0)
            {
                for (var i = 0; i < ItemsSource.Count; i++)
                {
                    var text = ItemsSource[i];
                    var uiElement = new RadBorder
                    {
                        Content = new Label { Text = text, Style = (Style)Application.Current.Resources["DefaultSegmentedControlLabel"] },
                        BorderColor = (Color)Application.Current.Resources["SegmentedBackgroundColor"]
                    };
                    
                    // With a single item only this branch runs, so that segment gets the
                    // first-element rounding.
                    if (i == 0)
                    {
                        uiElement.CornerRadius = _radiusFirstElement;
                    }
                    else if (i == ItemsSource.Count - 1)
                    {
                        uiElement.CornerRadius = _radiusLastElement;
                    }
                    else
                    {
                        uiElement.CornerRadius = _radiusDefaultElement;
                    }

                    var tapGesture = new TapGestureRecognizer();
                    // The index is looked up by text at tap time, so with duplicate strings every
                    // duplicate selects the first match. For example, in {"A","B","A"} tapping the
                    // third segment sets SelectedIndex to 0.
                    tapGesture.Tapped += (sender, args) => { SelectedIndex = ItemsSource.IndexOf(text);};
                    uiElement.GestureRecognizers.Add(tapGesture);
                    
                    // Each call places the element in the next column of the first row, so child
                    // order matches list order.
                    Children.AddHorizontal(uiElement);
                }
                // Reapplies the current SelectedIndex to the new segments, which were created
                // without selection colours.
                SetSelectedItem();
            }
        }

        private void ItemsSource_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetItems();
        }

        private void SetSelectedItem()
        {
            // Child position equals list position, so SelectedIndex maps directly to a child. An
            // out-of-range value such as -1 leaves every segment unselected, and the int default
            // of 0 selects the first segment.
            for (var i = 0; i < Children.Count; i++)
            {
                if (Children[i] is RadBorder radBorder && radBorder.Content is Label label)
                {
                    if (i == SelectedIndex)
                    {
                        // The selected segment swaps the two resource colours between background
                        // and text. For example, with {"A","B","C"} and SelectedIndex 1, only "B"
                        // gets the SegmentedBackgroundColor fill.
                        radBorder.BackgroundColor = (Color)Application.Current.Resources["SegmentedBackgroundColor"];
                        label.TextColor = (Color)Application.Current.Resources["SegmentedTextColor"];
                    }
                    else
                    {
                        radBorder.BackgroundColor = (Color)Application.Current.Resources["SegmentedTextColor"];
                        label.TextColor = (Color)Application.Current.Resources["SegmentedBackgroundColor"];
                    }
                }
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // An ItemsSource change rebuilds the segments, while a SelectedIndex change only
            // recolours the existing ones.
            if (propertyName == ItemsSourceProperty.PropertyName)
            {
                SetItemsSource();
            }
            else if (propertyName == SelectedIndexProperty.PropertyName)
            {
                SetSelectedItem();
            }
        }
    }
}
