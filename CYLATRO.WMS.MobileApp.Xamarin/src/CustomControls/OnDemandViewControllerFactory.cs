/*
 * Configures on-demand view descriptors for a Grid or a StackLayout and wraps them in an
 * OnDemandViewController for the caller. Each descriptor names a view type, gives a view-model
 * flag both as a predicate and as a property name string, and says where the view goes. The two
 * grid descriptors share one cell, spanning two columns in the row below verticalNumPadRow, and
 * differ only in view type and flag. The stack descriptor places a single ArtikelEingabe at the
 * given index.
 */
#region

using CYLATRO.MobileApp.Shared.Xamarin.CustomControls;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;

#endregion

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls;

public class OnDemandViewControllerFactory
{
    public static OnDemandViewController<MengenEingabeViewModel> CreateNumPadController(Grid container,
        int verticalNumPadRow)
    {
        var verticalNumPad = new GridOnDemandView<ArtikelEingabeVerticalNumPad, MengenEingabeViewModel>(container)
        {
            ViewConfiguration = view => view.Margin = 1, ViewIsVisible = viewModel => viewModel.IsMengenEingabeVerticalNumPadVisible,
            ViewModelIsVisiblePropertyName = "IsMengenEingabeVerticalNumPadVisible",
            Row = verticalNumPadRow + 1,
            Column = 0,
            ColumnSpan = 2
        };

        var numPadRow = new GridOnDemandView<ArtikelEingabeNumPadRow, MengenEingabeViewModel>(container)
        {
            ViewConfiguration = view => view.Margin = 1, ViewIsVisible = viewModel => viewModel.IsAdditionalMengeNumPadRowVisible,
            ViewModelIsVisiblePropertyName = "IsAdditionalMengeNumPadRowVisible",
            Row = verticalNumPadRow + 1,
            Column = 0,
            ColumnSpan = 2
        };

        return new OnDemandViewController<MengenEingabeViewModel>(verticalNumPad, numPadRow);
    }

    public static OnDemandViewController<IArtikelEingabeViewModel> CreateArtikelEingabeController(
        StackLayout stackLayout, int stackPosition)
    {
        var artikelEingabeStackOnMultiView =
            new StackOnDemandView<ArtikelEingabe, IArtikelEingabeViewModel>(stackLayout)
            {
                ViewConfiguration = artikelEingabe => artikelEingabe.SetBinding(VisualElement.IsVisibleProperty, "IsVisible"),
                ViewIsVisible = viewModel => viewModel.IsVisible,
                ViewModelIsVisiblePropertyName = "IsVisible",
                Position = stackPosition,
                DoNotRemove = true
            };

        return new OnDemandViewController<IArtikelEingabeViewModel>(artikelEingabeStackOnMultiView);
    }
}
