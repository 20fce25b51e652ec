/*
 * Builds a fixed license set for the client: MhdChargenSeriennummernLizenz is on and eleven
 * process licenses are granted. Only the MHD flag varies, depending on the current user name.
 */
using System.Collections.Generic;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Model.Lizenz;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class LizenzService : Service, ILizenzService
    {
        public LizenzService(IServiceProvider serviceProvider, ISettingsData settingsData,
            ILocalizationProvider localizationProvider) : base(serviceProvider, settingsData, localizationProvider)
        {
        }

        /// <summary>
        /// Virtual, so a derived service can return other licenses. Unlike the other lookups it
        /// runs synchronously without DelayedTaskAsync, and it builds a new object on every call.
        /// </summary>
        public virtual ClientLizenzen GetLizenzen()
        {
            var result = new ClientLizenzen
            {
                MhdChargenSeriennummernLizenz = true,
                ProzessLizenzen = new List<MdeLizenz>
                {
                    MdeLizenz.Dashboard,
                    MdeLizenz.Umlagerung,
                    MdeLizenz.SammelumlagerungPlatz,
                    MdeLizenz.SammelumlagerungLager,
                    MdeLizenz.Nachschub,
                    MdeLizenz.Einlagerung,
                    MdeLizenz.FreierWareneingang,
                    MdeLizenz.SammelkommissionierungPicklistenvorlage,
                    MdeLizenz.BoxenFuellen,
                    MdeLizenz.RollendeKommissionierung,
                    MdeLizenz.Produktion
                }
            };

            // String Equals is ordinal and case-sensitive, so only this exact user name turns the
            // flag off. A null user name makes ?. yield null, and ?? false keeps the flag on.
            if(CurrentUserName()?.Equals("ohneMhdLizenz") ?? false)
            {
                result.MhdChargenSeriennummernLizenz = false;
            }

            return result;
        }
    }
}
