/*
 * Shows the result of one search request as a flat list that mixes article, storage place and box
 * place rows. CreateItems turns the request's result object into preview view models, one per
 * entry, in a fixed order: articles, then storage places, then box places. The selection is kept
 * in a local field and also passed to the base, and the getter answers from that field.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.Model.Info;
    using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using CYLATRO.WMS.MobileApp.ViewModel.Generic;
    using System;
    using System.Collections.Generic;
    using IBaseViewModelParams = CYLATRO.WMS.MobileApp.ViewModel.Base.IBaseViewModelParams;
    using BaseViewModel = CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel;

    public class SearchResultListViewModel : ServiceObjectWithListRequestListViewModel<InfoSearchResult, BaseViewModel>
    {
        private BaseViewModel _selectedViewModel;

        public SearchResultListViewModel(IBaseViewModelParams parameters, ISearchForTypesServiceRequest searchForTypesServiceRequest)
            : base(parameters, searchForTypesServiceRequest)
        {
            this.SearchForTypesServiceRequest = searchForTypesServiceRequest ?? throw new ArgumentNullException(nameof(searchForTypesServiceRequest));
        }

        public ISearchForTypesServiceRequest SearchForTypesServiceRequest { get; }

        /// <inheritdoc />
        protected override List<BaseViewModel> CreateItems(InfoSearchResult objectResult)
        {
            // A null result gives an empty list rather than null.
            var viewModels = new List<BaseViewModel>();

            var searchResult = objectResult;
            if (searchResult == null)
            {
                return viewModels;
            }

            // die sachen in den viewmodel listen abbilden
            this.CreateViewModelForArtikel(viewModels, searchResult.Artikel);
            // The order of these three calls sets the order of rows in the list.
            this.CreateViewModelForLagerPlaetze(viewModels, searchResult.LagerPlaetze);
            this.CreateViewModelForBoxPlaetze(viewModels, searchResult.BoxPlaetze);

            return viewModels;
        }

        protected override void SetSelectedViewModel(BaseViewModel value)
        {
            // The value is stored before the base is called, so GetSelectedViewModel already
            // returns it if the base reads it during the call.
            this._selectedViewModel = value;
            base.SetSelectedViewModel(value);
        }

        /// <inheritdoc />
        protected override BaseViewModel GetSelectedViewModel()
        {
            return this._selectedViewModel;
        }

        private void CreateViewModelForArtikel(List<BaseViewModel> viewModels, List<Model.Artikel.ArtikelWithZustand> artikelList)
        {
            // A missing category is skipped, so a result with only box places still produces rows.
            if (artikelList == null)
            {
                return;
            }

            foreach (var artikel in artikelList)
            {
                // CreateViewModel passes the entry in as the model; the row type decides the title
                // and details.
                var viewModel = this.CreateViewModel<ArtikelWithZustandPreviewModel>(artikel);

                viewModels.Add(viewModel);
            }
        }

        private void CreateViewModelForLagerPlaetze(List<BaseViewModel> viewModels, List<Model.WarenLagerPlatz.WarenLagerPlatz> lagerPlaetze)
        {
            if (lagerPlaetze == null)
            {
                return;
            }

            foreach (var lagerPlatz in lagerPlaetze)
            {
                var viewModel = this.CreateViewModel<WarenLagerPlatzItemViewModel>(lagerPlatz);

                viewModels.Add(viewModel);
            }
        }

        private void CreateViewModelForBoxPlaetze(List<BaseViewModel> viewModels, List<Model.BoxPlatz.BoxPlatzSearchResult> boxPlaetze)
        {
            if (boxPlaetze == null)
            {
                return;
            }

            foreach (var boxPlatz in boxPlaetze)
            {
                var viewModel = this.CreateViewModel<BoxPlatzItemViewModel>(boxPlatz);

                viewModels.Add(viewModel);
            }
        }
    }
}
