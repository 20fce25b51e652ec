/*
 * Best-before/charge preview that adds an IsCurrent flag set by the occupied-places list. The flag
 * is a plain property and raises no change notification.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    public class BelegterPlatzMhdChargeViewModel : MhdChargePreviewModel
    {
        public BelegterPlatzMhdChargeViewModel(IBaseViewModelParams parameters, IMengeFormatter mengeFormatter, MhdCharge model) : base(parameters, mengeFormatter, model)
        {
        }

        public bool IsCurrent { get; set; }
    }
}
