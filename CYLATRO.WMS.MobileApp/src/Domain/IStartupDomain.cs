/*
 * Drives the start screen. It loads users through FindAllBenutzerServiceRequest, keeps the chosen
 * user and mobile server, and logs in by password or by token. Login takes only a password, so the
 * user is not a parameter; it is held in CurrentUser.
 */
using System;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IStartupDomain
        : CYLATRO.MobileApp.Shared.Core.IDomainModel
        , INotifyPropertyChanged
        , IDisposable
    {
        IFindAllBenutzerServiceRequest FindAllBenutzerServiceRequest { get; }
        ISettingsData SettingsData { get; }

        Benutzer CurrentUser { get; set; }
        Model.MobileServer SelectedMobileServer { get; set; }

        void Login(string password);
        void AuthorizeByToken();
        void GetUsers();
        void SelectSettings();

    }
}
