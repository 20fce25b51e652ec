/*
 * Turns each Artikel returned by the injected article-storage search request into one preview row,
 * so the generic list base can fill its list from the request's results.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Components;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Plusbuchung.Packtisch
{
    public class ArtikelListViewModel : ServiceRequestItemViewModelListViewModel<Artikel, PreviewModel<Artikel>>
    {
        public ArtikelListViewModel(IBaseViewModelParams parameters, IFindArtikelByArtikelSpeicherServiceRequest<Artikel> serviceListRequest) : base(parameters, serviceListRequest)
        {
            // The request goes to the base and is also kept here under its specific interface
            // type; a null request is rejected at this point.
            ServiceListRequest = serviceListRequest ?? throw new System.ArgumentNullException(nameof(serviceListRequest));
        }

        public IFindArtikelByArtikelSpeicherServiceRequest<Artikel> ServiceListRequest { get; }

        /// <summary>
        /// Called once per result item, and adds exactly one ArtikelPreviewModel per Artikel, so
        /// rows match results one to one.
        /// </summary>
        protected override void AddViewModelsForResultItem(Artikel model, List<PreviewModel<Artikel>> viewModels)
        {
            var artikel = CreateViewModel<ArtikelPreviewModel<Artikel>>(model);
            viewModels.Add(artikel);
        }
    }
}
