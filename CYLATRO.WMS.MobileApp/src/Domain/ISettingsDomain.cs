/*
 * Backs the settings screen. Each On... method handles the choice of one settings section or one
 * license, and quick buttons can be added or edited. All of it reads from the shared settings
 * data.
 */
using System;
using System.ComponentModel;
using CYLATRO.MobileApp.Shared.Core.Model.Legal;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface ISettingsDomain
        : CYLATRO.MobileApp.Shared.Core.IDomainModel
        , INotifyPropertyChanged
        , IDisposable
    {
        ISettingsData SettingsData { get; }

        void OnServerSelected();

        void OnBluetoothSelected();

        void OnFeedbackSelected();

        void OnLogSelected();

        void OnLicensesSelected();

        void OnLicenseSelected(ThirdPartyLicense license);

        void OnSoundsSelected();

        void OnInputSelected();

        void OnViewSelected();

        void OnMengenEingabeLayoutSelected();
        void OnDashboardSelected();

        void OnTransferSelected();

        /// <param name="barcode">
        ///     armed barcode - this is dispatched via an event, when the user confirms the popup
        /// </param>
        void OnBarcodeSelected(string barcode);

        void AddQuickButton();

        /// <summary>
        /// Edits an existing quick button passed in, while AddQuickButton takes no argument.
        /// </summary>
        void EditQuickButton(QuickButton quickButton);
    }
}
