/*
 * Builds the AutoStore state screen's view model. It rejects missing collaborators, fills every
 * caption from localized texts and binds each button's command to its action. C# runs the base
 * constructor before this body, so members used here such as LocalizationProvider,
 * PopupNavigationService and CreateCommand are already in place when the captions and commands are
 * set up.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.AutoStore
{
    using System;

    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Domain;
    using CYLATRO.WMS.MobileApp.Model.Drucken;
    using CYLATRO.WMS.MobileApp.ViewModel.Base;
    using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

    public partial class AutoStoreStateViewModel
    {
        /// <summary>
        /// Labels of the bin's storage place are the print templates offered here.
        /// </summary>
        public AutoStoreStateViewModel(
            IPageViewModelParams parameters,
            IAutoStoreDomain autoStoreDomain,
            IAutoStoreController autoStoreController,
            IAutoStorePortModeFormatter portModeFormatter,
            IAutoStoreBinModeFormatter binModeFormatter)
            : base(parameters, new[] { VorlagensetTyp.LagerplatzEtikett })
        {
            // Each dependency is checked before the rest of the body runs, so a missing one throws
            // ArgumentNullException naming that parameter, and no caption or command is set.
            this._autoStoreDomain = autoStoreDomain ?? throw new ArgumentNullException(nameof(autoStoreDomain));
            this._autoStoreController = autoStoreController ?? throw new ArgumentNullException(nameof(autoStoreController));
            this._portModeFormatter = portModeFormatter ?? throw new ArgumentNullException(nameof(portModeFormatter));
            this._binModeFormatter = binModeFormatter ?? throw new ArgumentNullException(nameof(binModeFormatter));

            // Captions are read once, here, with literal keys that must match the resource keys
            // exactly; the properties keep these values unless they are set again.
            this.Title = this.LocalizationProvider.Localize("AutoStore_State_Title");
            this.PortTitle = this.LocalizationProvider.Localize("AutoStore_State_Port_Title");
            this.PortModeTitle = this.LocalizationProvider.Localize("AutoStore_State_PortMode_Title");
            this.RememberPortTitle = this.LocalizationProvider.Localize("AutoStore_State_RememberPort_Title");
            this.BinTitle = this.LocalizationProvider.Localize("AutoStore_State_Bin_Title");
            this.BinModeTitle = this.LocalizationProvider.Localize("AutoStore_State_BinMode_Title");
            this.UpdateStateButtonText = this.LocalizationProvider.Localize("AutoStore_State_UpdateStateButton");
            this.CloseBinButtonText = this.LocalizationProvider.Localize("AutoStore_State_CloseBinButton");
            this.EvaluateAndCloseBinButtonText = this.LocalizationProvider.Localize("AutoStore_State_EvaluateAndCloseBinButton");
            this.OpenDruckVorlagenForBinButtonText = this.LocalizationProvider.Localize("AutoStore_State_OpenDruckVorlagenForBinButton");
            this.ChangePortButtonText = this.LocalizationProvider.Localize("AutoStore_State_ChangePortButton");
            this.CancelButtonTitle = this.LocalizationProvider.Localize("AutoStore_State_Cancel");
            this.RequestBinButtonText = this.LocalizationProvider.Localize("AutoStore_State_RequestBinButton");

            // CreateCommand gets the action and the name of the property it fills; the first five
            // actions are members of this view model.
            this.UpdateStateCommand = this.CreateCommand(this.UpdateState, nameof(this.UpdateStateCommand));
            this.RequestBinCommand = this.CreateCommand(this.RequestBin, nameof(this.RequestBinCommand));
            this.CloseBinCommand = this.CreateCommand(this.CloseBin, nameof(this.CloseBinCommand));
            this.EvaluateAndCloseBinCommand = this.CreateCommand(this.EvaluateAndCloseBin, nameof(this.EvaluateAndCloseBinCommand));
            this.OpenDruckVorlagenForBinCommand = this.CreateCommand(this.OpenDruckVorlagenForBin, nameof(this.OpenDruckVorlagenForBinCommand));
            // Bound as a method group on the domain, so the null check above must come first; the
            // button goes straight to the domain with no step in this view model.
            this.ChangePortCommand = this.CreateCommand(this._autoStoreDomain.ChangePort, nameof(this.ChangePortCommand));
            // Cancel is wired directly to ClosePopup of the popup navigation service.
            this.CancelCommand = this.CreateCommand(this.PopupNavigationService.ClosePopup, nameof(this.CancelCommand));
        }
    }
}
