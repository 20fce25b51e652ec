/*
 * Builds the flat list of rows for a stock preview of articles with a condition. Each result item
 * becomes a group header row, which may be followed by one row per child entry. Each child row is
 * built on a fresh item and has its Parent set to the grouped item.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Artikelzustand
{
    using System.Collections.Generic;

    using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Generic;

    public class ArtikelPreviewWithZustand : ArtikelPreviewMitMhdChargenListViewModel<ArtikelWithZustandAufWarenLagerPlatzItem>
    {
        public ArtikelPreviewWithZustand(
            IBaseViewModelParams parameters,
            IArtikelAufPlatzMitMhdChargenServiceListRequest<ArtikelWithZustandAufWarenLagerPlatzItem> serviceListRequest)
            : base(parameters, serviceListRequest)
        {
        }

        /// <summary>
        /// The header is added before the children, so each child row directly follows its own
        /// header in the flat list.
        /// </summary>
        protected override void AddViewModelsForResultItem(ArtikelWithZustandAufWarenLagerPlatzItem model, List<PreviewModel<ArtikelWithZustandAufWarenLagerPlatzItem>> viewModels)
        {
            var viewModel = this.CreateViewModel<ArtikelWithZustandGroupHeaderPreviewModel>(model);
            viewModels.Add(viewModel);

            this.AddViewModelsForChildren(viewModels, model);
        }

        protected override void AddViewModelsForChildren(
            List<PreviewModel<ArtikelWithZustandAufWarenLagerPlatzItem>> viewModels,
            ArtikelWithZustandAufWarenLagerPlatzItem model)
        {
            // Children are hidden only for a plain article (no batch, no best-before date) that
            // has at most one child and no return position on it. For example, a single child with
            // RetourePosition 2 still gets its own row, and so does any second child.
            if (!model.IsChargeArtikel
                && !model.IsMhdArtikel
                && model.Children.Count <= 1
                && !(model.Children.Count == 1
                     && model.Children[0] is ArtikelWithZustandAufWarenLagerPlatzItem singleChild
                     && singleChild.RetourePosition > 0))
            {
                return;
            }

            foreach (var child in model.Children)
            {
                // The child's values are copied via AssignValuesFrom into a new item of the
                // derived type, and the row view model is built on that item.
                var newModel = new ArtikelWithZustandAufWarenLagerPlatzItem();
                newModel.AssignValuesFrom(child);
                var childViewModel = this.CreateViewModel<ArtikelWithZustandPreviewModel>(newModel);
                childViewModel.Parent = model;
                viewModels.Add(childViewModel);
            }
        }
    }
}
