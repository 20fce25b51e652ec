/*
 * Sets up a grouped list with GroupedWarenLagerPlatzArtikelWithMhdCharge and MhdCharge as models
 * and WarenLagerPlatzArtikelViewModel and MhdChargePreviewModel as their rows, loaded through
 * IFindAllWarenLagerPlatzByArtikel. It only fixes these types for the base class and adds no
 * behaviour of its own.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Components;
    using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
    using CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

    public class GroupedWarenLagerPlatzArtikelWithMhdChargeListViewModel : ServiceListRequestGroupedListViewModel<GroupedWarenLagerPlatzArtikelWithMhdCharge, MhdCharge, WarenLagerPlatzArtikelViewModel, MhdChargePreviewModel, CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModel, IFindAllWarenLagerPlatzByArtikel>
    {
        public GroupedWarenLagerPlatzArtikelWithMhdChargeListViewModel(IBaseViewModelParams parameters, IFindAllWarenLagerPlatzByArtikel serviceListRequest)
            : base(parameters, serviceListRequest)
        {
        }
    }
}
