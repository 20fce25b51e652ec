/*
 * Grouped list of occupied storage places with their best-before/charge children. Each child is
 * flagged IsCurrent when it matches the article info given through SetCurrentArtikelInfo, which
 * must be set before the children are built.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.Wareneingang;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class BelegtePlatzeListViewModel : ServiceListRequestGroupedListViewModel<AssignedWarenLagerPlatzVorschlag, MhdCharge, BelegterPlatzVorschlagViewModel, MhdChargePreviewModel, BaseViewModel, IBelegtePlaetzeMitArtikelServiceRequest>
    {
        private WarenBuchungArtikelInfoWithArtikelKey _artikelInfo;
        public BelegtePlatzeListViewModel(IBaseViewModelParams parameters, IBelegtePlaetzeMitArtikelServiceRequest serviceListRequest) : base(parameters, serviceListRequest)
        {
        }

        public void SetCurrentArtikelInfo(WarenBuchungArtikelInfoWithArtikelKey currentArtikelInfo)
        {
            _artikelInfo = currentArtikelInfo;
        }

        protected override void AddViewModelsForChildren(List<BaseViewModel> viewModels, AssignedWarenLagerPlatzVorschlag model)
        {
            // A null or empty Children list adds no rows.
            if(model.Children?.Count > 0)
            {
                foreach(MhdCharge charge in model.Children)
                {
                    BelegterPlatzMhdChargeViewModel chargePreviewModel = CreateViewModel<BelegterPlatzMhdChargeViewModel>(charge);
                    // The Mhd must always match. An empty charge on the article info matches any
                    // charge, so an info with no charge and the same Mhd flags every charge with
                    // that Mhd.
                    chargePreviewModel.IsCurrent = (string.IsNullOrEmpty(_artikelInfo.Charge) || _artikelInfo.Charge == charge.Charge) && _artikelInfo.Mhd == charge.Mhd;
                    viewModels.Add(chargePreviewModel);
                }
            }
        }
    }
}
