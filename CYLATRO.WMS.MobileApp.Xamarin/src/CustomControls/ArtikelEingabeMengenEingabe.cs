/*
 * Builds a row of tappable icon tiles, one for each quantity-entry mode offered by the bound view
 * model, and keeps their highlight in step with the selected mode. Subscribing to a view model
 * hooks its mode collection and its property changes, then builds the tiles through the
 * overridable expander-visibility hook. A change to the collection rebuilds every tile, while a
 * change of the current mode only recolors them, and both happen only while the layout is visible.
 * Subclasses supply the corner radii, the icon margin and the target layout, and may change how
 * tiles are placed.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using FFImageLoading.Svg.Forms;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public abstract class ArtikelEingabeMengenEingabe : ViewModelContentView<MengenEingabeViewModel>
    {
        protected abstract Thickness RadiusFirstElement { get; }
        protected abstract Thickness RadiusLastElement    { get; }
        /// <summary>
        /// The literal 0 converts to a uniform zero Thickness, so middle tiles get square corners
        /// unless a subclass overrides this.
        /// </summary>
        protected virtual Thickness RadiusDefaultElement { get; } = 0;
        
        protected abstract Thickness MarginElement { get;  }
        /// <summary>
        /// When this is null, building, rebuilding and highlighting all return early without doing
        /// anything.
        /// </summary>
        [CanBeNull] protected abstract Layout<View> MengeModesLayout { get; }

        protected override void SubscribeToViewModel(MengenEingabeViewModel viewModel)
        {
            base.SubscribeToViewModel(viewModel);

            viewModel.AvailableMengenModes.CollectionChanged += AvailableMengenModesOnCollectionChanged;
            viewModel.PropertyChanged  += ViewModel_OnPropertyChanged;

            // Tiles are built right away, so modes that already exist at subscription time are
            // shown before any change event arrives.
            SetExpanderVisibility();
        }

        protected override void UnsubscribeFromViewModel(MengenEingabeViewModel viewModel)
        {
            base.UnsubscribeFromViewModel(viewModel);

            // Both handlers are removed so a replaced view model no longer drives this view; the
            // existing tiles stay in the layout.
            viewModel.AvailableMengenModes.CollectionChanged -= AvailableMengenModesOnCollectionChanged;
            viewModel.PropertyChanged  -= ViewModel_OnPropertyChanged;
        }
        
        protected void SetAvailableMengenModes()
        {
            var layout    = MengeModesLayout;
            var viewModel = ViewModel;

            if (layout is null || viewModel is null)
            {
                return;
            }
            
            // Clearing first makes each call replace the tiles rather than append to them.
            layout.Children.Clear();
            
            for (var index = 0; index < viewModel.AvailableMengenModes.Count; index++)
            {
                var mengenMode = viewModel.AvailableMengenModes[index];

                // The icon resource name comes from the lowercased mode name, so a mode named Box
                // loads the resource ending in "Eingabe.box.svg".
                var border = new RadBorder
                {
                    Content = new SvgCachedImage
                    {
                        Aspect = Aspect.AspectFit,
                        Source = CustomSvgImageSource.FromResource(
                            $"CYLATRO.WMS.MobileApp.Xamarin.Resources.Eingabe.{mengenMode.ToString().ToLower()}.svg", null),
                        Margin = MarginElement
                    }
                };
                // The first-element check comes first, so a single mode gets only
                // RadiusFirstElement. With two modes, index 1 takes RadiusLastElement, and with
                // three or more, the middle tiles take RadiusDefaultElement.
                if (index == 0)
                {
                    border.CornerRadius = RadiusFirstElement;
                }
                else if (index == viewModel.AvailableMengenModes.Count - 1)
                {
                    border.CornerRadius = RadiusLastElement;
                }
                else
                {
                    border.CornerRadius = RadiusDefaultElement;
                }
                var gestureRecognizer = new TapGestureRecognizer();
                // The lambda captures this iteration's mengenMode, so a tap selects the mode its
                // tile shows. The PropertyChanged event this raises then triggers the recoloring.
                gestureRecognizer.Tapped += (sender, args) =>
                {
                    viewModel.CurrentMengenMode = mengenMode;
                };
                border.GestureRecognizers.Add(gestureRecognizer);
                    
                AddChildrenToLayout(index, border);
            }
            
            // Highlighting runs only after all tiles exist, because it matches child positions to
            // mode indices.
            SetBorderHiglight();
        }

        /// <summary>
        /// The default appends in loop order, so child position equals mode index.
        /// SetBorderHiglight relies on this when it compares the two.
        /// </summary>
        protected virtual void AddChildrenToLayout(int index, RadBorder item) => MengeModesLayout?.Children.Add(item);

        protected virtual void SetExpanderVisibility() => SetAvailableMengenModes();

        private void ViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(MengenEingabeViewModel.CurrentMengenMode))
            {
                return;
            }

            var layout    = MengeModesLayout;
            var viewModel = ViewModel;

            if (layout is null || viewModel is null)
            {
                return;
            }

            // Recoloring is skipped while the layout is hidden.
            if (layout?.IsVisible ?? false)
            {
                SetBorderHiglight();
            }
                
        }
        
        private void AvailableMengenModesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var layout    = MengeModesLayout;
            var viewModel = ViewModel;

            if (layout is null || viewModel is null)
            {
                return;
            }
            
            if (layout?.IsVisible ?? false)
            {
                SetAvailableMengenModes();
            }
        }
        
        private void SetBorderHiglight()
        {
            var layout    = MengeModesLayout;
            var viewModel = ViewModel;

            if (layout is null || viewModel is null)
            {
                return;
            }
            
            // IndexOf returns -1 when the current mode is not in the collection, so then no tile
            // is highlighted.
            var currentIndex = viewModel.AvailableMengenModes.IndexOf(viewModel.CurrentMengenMode);
            
            for (var i = 0; i < layout.Children.Count; i++)
            {
                // Children that are not a RadBorder with an SvgCachedImage inside are skipped, but
                // they still count toward the index i.
                if (!(layout.Children[i] is RadBorder border))
                {
                    continue;
                }

                if (!(border.Content is SvgCachedImage image))
                {
                    continue;
                }
                
                if (i == currentIndex)
                {
                    border.BorderColor     = (Color) Application.Current.Resources["MainColor"];
                    border.BackgroundColor = Color.FromHex("#F5FBF9");
                }
                else
                {
                    border.BorderColor     = (Color) Application.Current.Resources["EntryBorderColor"];
                    border.BackgroundColor = Color.White;
                }
                
                // Passes "#ccc", the main color and whether this tile is selected, so the icon's
                // string map can differ for the selected tile.
                image.ReplaceStringMap = ColorController.GetStringMap("#ccc",
                    (Color) Application.Current.Resources["MainColor"], i == currentIndex);
            }
        }
    }
}
