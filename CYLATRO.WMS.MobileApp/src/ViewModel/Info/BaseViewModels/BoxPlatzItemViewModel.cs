/*
 * Builds a search result row for a box place. Its title comes from the box place id and its
 * details from the storage place, each through a localized format string.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
    using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;

    public class BoxPlatzItemViewModel : PreviewModel<BoxPlatzSearchResult>
    {
        public BoxPlatzItemViewModel(IBaseViewModelParams parameters, BoxPlatzSearchResult boxPlatz)
            : base(parameters, boxPlatz)
        {
        }

        protected override string GetDetails()
        {
            return this.LocalizationProvider.Localize("Info_Search_BoxPlatz_Details", this.DefinedModel.WarenlagerPlatz);
        }

        protected override string GetTitle()
        {
            return this.LocalizationProvider.Localize("Info_Search_BoxPlatz_Title", this.DefinedModel.BoxPlatzId);
        }
    }
}
