/*
 * Presents one replenishment search result: its name as the title, and a localized detail line
 * built from the number of orders and the formatted article quantity.
 */
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
	public class NachschubSearchResultViewModel : PreviewModel<NachschubSearchResult>
	{
		public NachschubSearchResultViewModel(IBaseViewModelParams parameters, NachschubSearchResult nachschubSearchResult) : base(parameters, nachschubSearchResult)
		{
		}

		protected override string GetDetails()
        {
            // The order count is passed as is, while the quantity goes through MengeFormatter
            // first.
            return LocalizationProvider.Localize("NachschubProduktion_SelectSearchResult_DetailText", DefinedModel.AnzahlAuftrage, MengeFormatter.FormatMenge(DefinedModel.ArtikelMenge));
        }

        protected override string GetTitle()
        {
            return DefinedModel.Name;
        }
    }
}
