/*
 * Maps a MobileWarenLagerPlatzWithMengeDto to WarenLagerPlatzWithMenge, adding the total quantity
 * to the place's name, status and key.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobileWarenLagerPlatzWithMengeDtoExtensions
    {
        /// <summary>
        /// Status is cast to the app's LagerPlatzStatus, and a DTO without a key object gives Key
        /// 0.
        /// </summary>
        public static WarenLagerPlatzWithMenge Map(this MobileWarenLagerPlatzWithMengeDto source)
            => new WarenLagerPlatzWithMenge
            {
                MengeGesamt = source.MengeGesamt,
                Name = source.Name,
                Status = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzStatus)source.Status,
                Key = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0
            };
    }
}
