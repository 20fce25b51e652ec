/*
 * Converts the app's WarenLagerPlatz back into a MobileWarenLagerPlatzDto, wrapping the id in a
 * WarenLagerPlatzKey and casting Status to the DTO's nested status type.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenLagerPlatz
{
    public static class WarenLagerPlatzExtensions
    {
        /// <summary>
        /// Only key, name and status are copied, and a Key of 0 still produces a key object.
        /// </summary>
        public static MobileWarenLagerPlatzDto Map(this MobileApp.Model.WarenLagerPlatz.WarenLagerPlatz source)
            => new MobileWarenLagerPlatzDto
            {
                WarenLagerPlatzKey = new WarenLagerPlatzKey(source.Key),
                Name = source.Name,
                Status = (global::CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz.MobileWarenLagerPlatzDto.WarenLagerPlatzStatus)source.Status
            };
    }
}
