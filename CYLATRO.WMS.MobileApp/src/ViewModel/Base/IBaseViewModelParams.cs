using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Parameters for a <see cref="BaseViewModel" />
    /// </summary>
    public interface IBaseViewModelParams : CYLATRO.MobileApp.Shared.Core.ViewModel.Base.IBaseViewModelParams
    {
        /// <summary>
        /// Services for playing arbitrary sound files.
        /// </summary>
        ISoundPlayService SoundPlayService { get; }

        /// <summary>
        /// Interface for settings that can be configured
        /// </summary>
        ISettingsData SettingsData { get; }

        /// <summary>
        /// Service for displaying alerts
        /// </summary>
        IAlertService AlertService { get; }

        /// <summary>
        /// Service for displaying action sheets
        /// </summary>
        IActionSheetService ActionSheetService { get; }
    }
}
