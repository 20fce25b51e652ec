/*
 * Builds the visual layout of one list row showing an article's box and pick-list details. A grid
 * has an auto-width caption column and a star column that takes the rest of the width. The first
 * row holds a title spanning both columns, and the next two rows each pair a medium-font caption
 * with its value. Each label binds by property name to BoxPlatzArtikelViewModel, so values only
 * appear once the cell's BindingContext exposes those properties.
 */
using Xamarin.Forms;
using Xamarin.Forms.Markup;
using CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    public partial class ArtikelPage : ViewModelContentPage
    {
        /// <summary>
        /// Each call builds a new cell with its own controls, so rows never share label instances.
        /// </summary>
        public ViewCell CreateDataTemplate()
        {
            // The converter turns "Auto" into GridLength.Auto and "*" into one star. The caption
            // column therefore sizes to its widest caption, and the value column fills the
            // remaining width. Style and font lookups use the application resource dictionary by
            // key, so a missing key throws when the cell is built, not when it is shown.
            var viewCell = new ViewCell
            {
                View = new Grid
                {
                    Style         = (Style)Application.Current.Resources["DefaultTextCellGrid"],
                    ColumnSpacing = 8,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
                    },
                    Children =
                    {
                        new CustomControls.DefaultLabel
                            {
                                // Only the title label gets an AutomationId, giving UI automation
                                // one fixed handle per row.
                                Style = (Style)Application.Current.Resources["DefaultListItemText"],
                                AutomationId = "BoxItem"
                            }
                            .Row(0).Column(0).ColumnSpan(2)
                            .Bind(Label.TextProperty, nameof(BoxPlatzArtikelViewModel.Title)),
                        new CustomControls.DefaultLabel
                            {
                                Style      = (Style)Application.Current.Resources["DefaultListItemDetailText"],
                                FontFamily = (string)Application.Current.Resources["FontFamilyMedium"],
                            }
                            .Row(1).Column(0)
                            .Bind(Label.TextProperty, nameof(BoxPlatzArtikelViewModel.InBoxTitle)),
                        new CustomControls.DefaultLabel
                            {
                                Style = (Style)Application.Current.Resources["DefaultListItemDetailText"]
                            }
                            .Row(1).Column(1)
                            .Bind(Label.TextProperty, nameof(BoxPlatzArtikelViewModel.InBoxText)),
                        new CustomControls.DefaultLabel
                            {
                                Style      = (Style)Application.Current.Resources["DefaultListItemDetailText"],
                                FontFamily = (string)Application.Current.Resources["FontFamilyMedium"],
                            }
                            .Row(2).Column(0)
                            .Bind(Label.TextProperty, nameof(BoxPlatzArtikelViewModel.PicklistTitle)),
                        new CustomControls.DefaultLabel
                            {
                                Style = (Style)Application.Current.Resources["DefaultListItemDetailText"]
                            }
                            .Row(2).Column(1)
                            .Bind(Label.TextProperty, nameof(BoxPlatzArtikelViewModel.PicklistText)),
                    }
                }
            };
            // The cell is returned without a BindingContext; its bindings resolve once a binding
            // context is assigned.
            return viewCell;
        }
    }
}
