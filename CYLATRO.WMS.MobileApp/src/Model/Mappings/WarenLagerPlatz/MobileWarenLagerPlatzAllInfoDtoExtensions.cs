/*
 * Builds a WarenLagerPlatzAllInfo from a MobileWarenLagerPlatzAllInfoDto, copying name, comment,
 * inventory date and maximum weight.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobileWarenLagerPlatzAllInfoDtoExtensions
    {
        public static WarenLagerPlatzAllInfo Map(this MobileWarenLagerPlatzAllInfoDto source)
        {
            // All fields are set directly here, without the base WarenLagerPlatz mapping. Typ and
            // Status are cast to app types, and a missing key gives Key 0.
            return new WarenLagerPlatzAllInfo
            {
                Typ = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzTyp)source.Typ,
                Kommentar = source.Kommentar,
                WmsInventurDatum = source.WmsInventurDatum,
                GewichtMax = source.GewichtMax,
                Name = source.Name,
                Status = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzStatus)source.Status,
                Key = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
            };
        }
    }
}
