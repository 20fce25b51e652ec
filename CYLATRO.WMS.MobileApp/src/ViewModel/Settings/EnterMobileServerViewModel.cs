/*
 * Settings-area variant of the generic mobile server entry view model that reuses its behaviour
 * and asks for initial focus on ServerName.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class EnterMobileServerViewModel : Generic.EnterMobileServerViewModel
    {
        public EnterMobileServerViewModel(IPageViewModelParams parameters, IMobileServerDomain domainModel) : base(parameters, domainModel)
        {
            DesiredFocusIdentifier = nameof(ServerName);
        }
    }
}
