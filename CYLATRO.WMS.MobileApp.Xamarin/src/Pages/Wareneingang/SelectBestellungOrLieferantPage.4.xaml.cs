/*
 * Builds the order selection page and, in code, the cell layout for one order row. The constructor
 * loads the XAML, sizes the columns of LstBestellung, then sets the view model as binding context.
 * CreateBestellungCell builds a three-row grid whose controls bind to properties of each row's
 * binding context. It looks up styles and converters through GetStaticResource, which checks the
 * page's resources before the application's.
 */
using FFImageLoading.Forms;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Wareneingang
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectBestellungOrLieferantPage : ViewModelContentPage
    {
        /// <summary>
        /// Fixed width of the first LstBestellung column, also subtracted when the second column's
        /// width is computed.
        /// </summary>
        private const double GRID_WIDTH_CELL = 25;

        public SelectBestellungOrLieferantPage(in WareneingangViewModel viewModel)
        {
            // Must run first, because it creates LstBestellung, which UpdateGridColumnWidths then
            // reads.
            this.InitializeComponent();
            this.UpdateGridColumnWidths();
            this.BindingContext = viewModel;

        }


        private void UpdateGridColumnWidths()
        {
            // Horizontal space reserved besides the first column: 70 on Android, 50 on other
            // platforms.
            var plusWidth = Device.RuntimePlatform == Device.Android ? 70 : 50;
            // Assumes LstBestellung already has at least two column definitions; indexing a
            // missing one throws.
            this.LstBestellung.ColumnDefinitions[0].Width = new GridLength(GRID_WIDTH_CELL);
            // LstBestellung.Width is -1 until layout has run, and this runs in the constructor, so
            // a plain star width is used whenever the remaining width would not be positive.
            this.LstBestellung.ColumnDefinitions[1].Width = this.LstBestellung.Width - GRID_WIDTH_CELL - plusWidth > 0
                                                                ? new GridLength(this.LstBestellung.Width 
                                                                           - GRID_WIDTH_CELL 
                                                                           - plusWidth
                                                                           , GridUnitType.Star)
                                                                : GridLength.Star;
        }

        private object GetStaticResource(string key)
        {
            // The page dictionary is checked first, so a page-level key hides an application-level
            // key of the same name.
            if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The indexer throws KeyNotFoundException when the key is in neither dictionary.
            return Application.Current.Resources[key];
        }

        private ViewCell CreateBestellungCell()
        {
            // Fetched once and reused for the four visibility bindings below.
            var emptyStringToBooleanConverter = (IValueConverter)this.GetStaticResource("EmptyStringToBooleanConverter");

            var grid = new Grid
            {
                Style = (Style)this.GetStaticResource("DefaultTextCellGrid")
            };
            // The background colour comes from Bestellung.IsExternalWarehouse through a converter,
            // so external-warehouse orders can be told apart.
            grid.SetBinding(VisualElement.BackgroundColorProperty,
                            new Binding("Bestellung.IsExternalWarehouse",
                                        converter: (IValueConverter)this.GetStaticResource("ExternalWarehouseBackgroundColorConverter")));
            // Row 0 holds the order number and Erstellt, row 1 holds Firma and Lieferdatum, and
            // row 2 holds the optional info.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // An auto-width checkbox column, then two star columns that share the remaining width
            // equally.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var checkboxImage = new CachedImage
            {
                Style = (Style)this.GetStaticResource("CheckboxImage"),
                Margin = new Thickness(0, 0, 16, 0)
            };
            checkboxImage.SetBinding(CachedImage.SourceProperty,
                                     new Binding("IsSelected",
                                                 converter: (IValueConverter)this.GetStaticResource("BooleanToCheckboxConverter")));
            Grid.SetColumn(checkboxImage, 0);
            Grid.SetRow(checkboxImage, 0);
            // The checkbox spans rows 0 and 1 only, leaving row 2 free for the optional info.
            Grid.SetRowSpan(checkboxImage, 2);
            grid.Children.Add(checkboxImage);

            var bestellNrLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemText"),
                AutomationId = "OffeneBestellungListCellBestellNrLabel"
            };
            // Paths resolve against the cell's binding context, so "Bestellung.BestellNr" reads a
            // nested property of the row item.
            bestellNrLabel.SetBinding(Label.TextProperty, "Bestellung.BestellNr");
            Grid.SetRow(bestellNrLabel, 0);
            Grid.SetColumn(bestellNrLabel, 1);
            grid.Children.Add(bestellNrLabel);

            var erstelltLabel = new Label
            {
                VerticalOptions = LayoutOptions.End,
                Style = (Style)this.GetStaticResource("DefaultListItemDetailRightText")
            };
            erstelltLabel.SetBinding(Label.TextProperty, "Erstellt");
            Grid.SetRow(erstelltLabel, 0);
            Grid.SetColumn(erstelltLabel, 2);
            grid.Children.Add(erstelltLabel);

            var firmaLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemDetailText")
            };
            firmaLabel.SetBinding(Label.TextProperty, "Firma");
            Grid.SetRow(firmaLabel, 1);
            Grid.SetColumn(firmaLabel, 1);
            grid.Children.Add(firmaLabel);

            var lieferdatumLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemDetailRightText")
            };
            lieferdatumLabel.SetBinding(Label.TextProperty, "Lieferdatum");
            Grid.SetRow(lieferdatumLabel, 1);
            Grid.SetColumn(lieferdatumLabel, 2);
            grid.Children.Add(lieferdatumLabel);

            // ShowOptionalInfo hides the whole block, and each label inside it is hidden again
            // when its own source string is empty.
            var optionalInfo = new StackLayout
            {
                Spacing = 2
            };
            optionalInfo.SetBinding(VisualElement.IsVisibleProperty, "ShowOptionalInfo");
            Grid.SetRow(optionalInfo, 2);
            Grid.SetColumn(optionalInfo, 1);
            // Spans both star columns, so the optional lines can use the full width beside the
            // checkbox column.
            Grid.SetColumnSpan(optionalInfo, 2);

            var statusLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemDetailText")
            };
            statusLabel.SetBinding(Label.TextProperty, "Status");
            statusLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Status", converter: emptyStringToBooleanConverter));
            optionalInfo.Children.Add(statusLabel);

            var bezugsAuftragLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemDetailText")
            };
            bezugsAuftragLabel.SetBinding(Label.TextProperty, "BezugsAuftrag");
            // The text comes from BezugsAuftrag, but visibility depends on
            // Bestellung.BezugsAuftragsNr, so the label shows whenever the order carries that
            // number.
            bezugsAuftragLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Bestellung.BezugsAuftragsNr", converter: emptyStringToBooleanConverter));
            optionalInfo.Children.Add(bezugsAuftragLabel);

            var fremdbelegLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemDetailText")
            };
            fremdbelegLabel.SetBinding(Label.TextProperty, "Fremdbeleg");
            // Likewise, visibility follows Bestellung.FremdbelegNr rather than the displayed
            // Fremdbeleg text.
            fremdbelegLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Bestellung.FremdbelegNr", converter: emptyStringToBooleanConverter));
            optionalInfo.Children.Add(fremdbelegLabel);

            var kommentarLabel = new Label
            {
                Style = (Style)this.GetStaticResource("DefaultListItemDetailText"),
                Margin = new Thickness(0, 8, 0, 0)
            };
            kommentarLabel.SetBinding(Label.TextProperty, "Bestellung.Kommentar");
            kommentarLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Bestellung.Kommentar", converter: emptyStringToBooleanConverter));
            optionalInfo.Children.Add(kommentarLabel);

            // Children were added in display order, so the stack shows status, reference order,
            // external document and then comment.
            grid.Children.Add(optionalInfo);

            // Each call returns a new ViewCell with its own grid, so no controls are shared
            // between rows.
            return new ViewCell
            {
                View = grid
            };
        }
    }
}
