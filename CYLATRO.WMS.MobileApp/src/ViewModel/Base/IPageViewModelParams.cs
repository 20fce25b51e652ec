using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Parameters for a <see cref="PageViewModel" />
    /// </summary>
    public interface IPageViewModelParams : IBaseViewModelParams
    {
        /// <summary>
        /// View model for the state of user, e.g. pickzone assignment, current pick list etc.
        /// </summary>
        UserStateViewModel UserStateViewModel { get; }

        /// <summary>
        /// Interface for navigating to a page
        /// </summary>
        INavigationService NavigationService { get; }

        /// <summary>
        /// Interface for displaying popup pages
        /// </summary>
        IPopupService PopupNavigationService { get; }

        /// <summary>
        /// Service request to get additional options about Buchungstyp, Kommissionierungstyp, Quick buttons etc
        /// </summary>
        IGetAdditionalOptionsServiceRequest GetAdditionalOptionsServiceRequest { get; }

        /// <summary>
        /// Domain service to send the next workflow state to Autostore
        /// </summary>
        IAutoStoreDomain AutoStoreDomain { get; }

        /// <summary>
        /// Interface for accessing the app's permissions
        /// </summary>
        IPermissionPresenter PermissionPresenter { get; }
    }
}
