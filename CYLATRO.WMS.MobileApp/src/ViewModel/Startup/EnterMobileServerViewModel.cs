/*
 * Startup version of the generic server-entry screen; it presets a localized default server name
 * and asks the view to focus the IP address input first.
 */
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public class EnterMobileServerViewModel : Generic.EnterMobileServerViewModel
    {
        public EnterMobileServerViewModel(IPageViewModelParams parameters, IMobileServerDomain domainModel)
            : base(parameters, domainModel)
        {
            ServerName = LocalizationProvider.Localize(nameof(Resource.Startup_EnterIpAdressItem_DefaultName));
            // The identifier is the property name, so it must match the name the view uses to find
            // the field.
            DesiredFocusIdentifier = nameof(IpAddress);
        }
    }
}
