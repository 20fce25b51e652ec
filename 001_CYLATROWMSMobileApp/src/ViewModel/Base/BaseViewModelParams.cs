using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Core.Update;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Base;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.View;
using CYLATRO.WMS.MobileApp.ViewHost;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    /// <summary>
    /// Carries the services the app BaseViewModel reads in its constructor.
    /// </summary>
    public class BaseViewModelParams : CYLATRO.MobileApp.Shared.Core.ViewModel.Base.BaseViewModelParams, IBaseViewModelParams
    {
        public ISoundPlayService SoundPlayService { get; }
        public ISettingsData SettingsData { get; }
        public IAlertService AlertService { get; }
        public IActionSheetService ActionSheetService { get; }
    }
}
