/*
 * Manages the list of mobile servers held in the settings data: select, add and delete entries.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IMobileServerListDomain 
        : CYLATRO.MobileApp.Shared.Core.IDomainModel
        , INotifyPropertyChanged
        , IDisposable
    {
        ISettingsData SettingsData { get; }
        void SelectMobileServerInList(MobileServer mobileServer);

        void AddMobileServerToList();

        void DeleteMobileServer(MobileServer mobileServer);
    }
}
