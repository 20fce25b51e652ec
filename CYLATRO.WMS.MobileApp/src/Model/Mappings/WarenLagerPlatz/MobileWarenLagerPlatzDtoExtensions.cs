/*
 * Maps the base MobileWarenLagerPlatzDto to the app's WarenLagerPlatz. Mappings for derived DTOs
 * here call this one first and then copy its fields into their own results.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class MobileWarenLagerPlatzDtoExtensions
    {
        /// <summary>
        /// Status and Typ are cast to the app's types, and a DTO without a key object gives Key 0.
        /// </summary>
        public static MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz Map(this MobileWarenLagerPlatzDto source) =>
            new MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz
                {
                    Name = source.Name,
                    Status = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzStatus)source.Status,
                    Key = source.WarenLagerPlatzKey?.kWarenLagerPlatz ?? 0,
                    Typ = (global::CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz.LagerPlatzTyp)source.Typ
                };
    }
}
