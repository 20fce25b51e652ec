/*
 * Builds the client's licenses locally from the current user name, with no other input. By default
 * the MHD/batch/serial license is granted and no process licenses are. The user "ohneMhdLizenz"
 * loses the MHD license, and "packtischPro" gets eight process licenses.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Data.Providers.Local;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class PacktischLizenzService : LizenzService
    {
        public PacktischLizenzService(IServiceProvider serviceProvider, ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        public override ClientLizenzen GetLizenzen()
        {
            // A fresh object per call, so callers can modify the result without affecting later
            // calls.
            var clientLizenzen = new ClientLizenzen
            {
                MhdChargenSeriennummernLizenz = true,
                ProzessLizenzen = new List<MdeLizenz>()
            };
            // String.Equals(string) compares ordinally and case-sensitively, so "OhneMhdLizenz"
            // keeps the MHD license.
            if (CurrentUserName().Equals("ohneMhdLizenz"))
            {
                clientLizenzen.MhdChargenSeriennummernLizenz = false;
            }

            // Independent of the check above, and the two names differ, so at most one branch
            // applies.
            if (CurrentUserName().Equals("packtischPro"))
            {
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.Dashboard);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.Umlagerung);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.SammelumlagerungPlatz);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.Nachschub);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.Einlagerung);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.FreierWareneingang);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.SammelkommissionierungPicklistenvorlage);
                clientLizenzen.ProzessLizenzen.Add(MdeLizenz.BoxenFuellen);
            }
            return clientLizenzen;
        }
    }
}
