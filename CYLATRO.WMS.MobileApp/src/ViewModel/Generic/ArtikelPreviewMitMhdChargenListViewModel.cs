/*
 * Turns a grouped service result into list rows. Each TArtikel becomes a group header. For
 * articles tracked by charge or MHD, every child entry is filled into a new TArtikel and wrapped
 * in an item view model whose Parent points back at the group's article.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
	public class ArtikelPreviewMitMhdChargenListViewModel<TArtikel> : ServiceListRequestGroupedListViewModel<
		TArtikel,
		ArtikelAufPlatzMitMhdChargen,
		ArtikelPreviewMitMhdChargeGroupHeaderViewModel<TArtikel>,
		ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel>,
		PreviewModel<TArtikel>,
		IServiceGroupListRequest<TArtikel>>
		where TArtikel : ArtikelAufPlatzMitMhdChargen, new()
	{
		public ArtikelPreviewMitMhdChargenListViewModel(IBaseViewModelParams parameters,
			IArtikelAufPlatzMitMhdChargenServiceListRequest<TArtikel> serviceListRequest)
			: base(parameters, serviceListRequest)
		{
		}

		protected override void AddViewModelsForChildren(List<PreviewModel<TArtikel>> viewModels, TArtikel model)
		{
			// Articles tracked by neither charge nor MHD get a header only and no child rows.
			if (model.IsChargeOrMhdArtikel())
			{
				foreach (var artikelAufPlatzMitMhdChargen in model.Children)
				{
					// The new() constraint allows a fresh TArtikel per child, filled through
					// AssignValuesFrom, so the item view model receives the TArtikel type it
					// requires.
					var artikel = new TArtikel();

					artikel.AssignValuesFrom(artikelAufPlatzMitMhdChargen);

					var createdViewModel = CreateViewModel<ArtikelPreviewMitMhdChargeGroupItemViewModel<TArtikel>>(artikel);
					createdViewModel.Parent = model;

					viewModels.Add(createdViewModel);
				}
			}
		}
	}
}
