/*
 * Article input control whose grid moves its extra article-number entry between two layouts when
 * the control is resized. Below 370 units wide, the entry goes to a second row; at 370 or wider,
 * it sits in a second column of the first row. The two overrides give the base class this
 * control's own grid and stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabeWithEnthaeltSuche : ArtikelEingabe
    {
        public ArtikelEingabeWithEnthaeltSuche()
        {
            InitializeComponent();

            SizeChanged += OnSizeChanged;
        }

        ~ArtikelEingabeWithEnthaeltSuche()
        {
            SizeChanged -= OnSizeChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Refreshed after each binding-context change, because the focus id comes from the
            // base for the article number property.
            EnthaeltArtikelNummerEntry.FocusId = GetFocusId(nameof(ViewModel.ArtikelNummer));
        }

        protected override Grid GetInputGrid()
        {
            return InputEnthaeltGrid;
        }

        protected override StackLayout GetInputStack()
        {
            return InputEnthaeltStack;
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            var isSmallWidth = Width < 370;
            // Row 0 means the side-by-side layout is active, so the row index records the current
            // layout.
            var isPreviousInSameRow = Grid.GetRow(EnthaeltArtikelNummerEntry) == 0;

            // Each branch runs only when the layout must switch, so repeated resize events change
            // nothing. For example, width 320 with the entry in row 0 moves it to column 0, row 1.
            if (isPreviousInSameRow && isSmallWidth)
            {
                ArtikelGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                ArtikelGrid.ColumnDefinitions[0].Width = GridLength.Star;
                ArtikelGrid.ColumnDefinitions.RemoveAt(1);
                SetCell(EnthaeltArtikelNummerEntry, 0, 1);

                ArtikelGrid.ForceLayout();
            }
            else if (!isPreviousInSameRow && !isSmallWidth)
            {
                ArtikelGrid.RowDefinitions.RemoveAt(1);
                ArtikelGrid.ColumnDefinitions[0].Width = GridLength.Auto;
                ArtikelGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
                SetCell(EnthaeltArtikelNummerEntry, 1, 0);

                ArtikelGrid.ForceLayout();
            }
        }

        private void SetCell(BindableObject bindableObject, int col, int row)
        {
            Grid.SetColumn(bindableObject, col);
            Grid.SetRow(bindableObject, row);
        }
    }
}
