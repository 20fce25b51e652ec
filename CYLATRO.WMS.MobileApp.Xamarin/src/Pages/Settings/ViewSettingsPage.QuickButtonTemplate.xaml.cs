/*
 * Builds the item template for the settings page's quick buttons. Each item becomes a QuickButton
 * that shows the item's title and icon, opens the item for editing when pressed, and can be
 * dragged onto another button. Values for a single item bind to that item. The commands come from
 * the binding context of the element named Main, so the page's view model handles edit, drag and
 * drop for all buttons.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Settings
{
    public partial class ViewSettingsPage : ViewModelContentPage
    {
        private DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs once for each displayed item. The resource lookups and
            // FindByName calls therefore repeat for every button created, and the named resources
            // must be in this page's Resources when that happens.
            var dt = new DataTemplate(() =>
            {
                var button = new CustomControls.QuickButton();
                button.SetBinding(CustomControls.DefaultSvgButton.TextProperty,
                                  new Binding
                                  {
                                      Path      = nameof(ViewModel.Settings.QuickButtonViewModel.Title)
                                  });
                button.SetBinding(CustomControls.DefaultSvgButton.ImageSourceProperty,
                                  new Binding
                                  {
                                      Path      = nameof(ViewModel.Settings.QuickButtonViewModel.Icon),
                                      Converter = (IValueConverter)Resources["ImageNameToImageSourceConverter"],
                                      ConverterParameter =
                                          Resources["PickProzessQuickButtonColor"]
                                  });

                button.Style = (Resources["PickProzessQuickButton"] as Style);
                // The explicit Source makes the path resolve against Main's binding context
                // instead of the item's own binding context.
                button.SetBinding(CustomControls.DefaultSvgButton.CommandProperty,
                                  new Binding
                                  {
                                      Source = this.FindByName("Main"),
                                      Path   = "BindingContext.EditQuickButtonItem"
                                  });

                // "." passes the item view model itself, so the edit command knows which button
                // was pressed.
                button.SetBinding(CustomControls.DefaultSvgButton.CommandParameterProperty, new Binding
                {
                    Path       = "."
                });
                button.AutomationId = "QuickButton";

                var dragRecorgnizer = new DragGestureRecognizer();
                dragRecorgnizer.SetBinding(DragGestureRecognizer.DragStartingCommandProperty,
                                           new Binding
                                           {
                                               Source = this.FindByName("Main"),
                                               Path   = "BindingContext.DragStartingCommand"
                                           });

                // The dragged item goes to the drag-starting command. Below, the item being
                // dragged over goes to the drag-over command, so the view model can pair the
                // source with the target.
                dragRecorgnizer.SetBinding(DragGestureRecognizer.DragStartingCommandParameterProperty,
                                           new Binding
                                           {
                                               Path = "."
                                           });

                button.GestureRecognizers.Add(dragRecorgnizer);

                var dropRecorgnizer = new DropGestureRecognizer();
                dropRecorgnizer.SetBinding(DropGestureRecognizer.DragOverCommandProperty,
                                           new Binding
                                           {
                                               Source = this.FindByName("Main"),
                                               Path   = "BindingContext.DragOverCommand"
                                           });

                dropRecorgnizer.SetBinding(DropGestureRecognizer.DragOverCommandParameterProperty,
                                           new Binding
                                           {
                                               Path = "."
                                           });

                dropRecorgnizer.SetBinding(DropGestureRecognizer.DropCommandProperty,
                                           new Binding
                                           {
                                               Source = this.FindByName("Main"),
                                               Path   = "BindingContext.DropCommand"
                                           });

                button.GestureRecognizers.Add(dropRecorgnizer);

                return button;
            });

            return dt;
        }
    }
}
