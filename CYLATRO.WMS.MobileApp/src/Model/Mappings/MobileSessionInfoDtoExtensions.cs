/*
 * Turns a MobileSessionInfoDto into the app's SessionInfo. Rights and feature flags are cast item
 * by item into app types, while options, licences and contact details go through their own Map
 * extensions.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Mappings.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Mappings.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Mappings.Lizenz;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using System.Linq;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Lizenz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    public static class MobileSessionInfoDtoExtensions
    {
        public static SessionInfo Map(this MobileSessionInfoDto source)
        {
            // Each nested value uses ?., so a missing list or object in the DTO leaves the
            // matching SessionInfo property null instead of throwing.
            return new SessionInfo()
            {
                BenutzerRechte = source.BenutzerRechte?.Select(item => (MobileRechtKey)item).ToList(),
                Optionen = source.Optionen?.Map(),
                Lizenzen = source.Lizenzen?.Map(),
                BenutzerContactDetails = source.BenutzerContactDetails?.Map(),
                LagerName = source.LagerName,
                FeatureFlags = source.FeatureFlags?.Select(item => (FeatureFlags)item).ToList()
            };
        }
    }
}
