/*
 * Builds a free goods-receipt result by adding supplier-order fields on top of the
 * collective-booking result.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;
using CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.Result;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Result
{
    public static class MobileFreierWareneinganResultDtoExtensions
    {
        public static FreierWareneingangResult Map(this MobileFreierWareneingangResultDto source)
        {
            // The DTO is passed to the collective-booking mapper, which fills the shared booking
            // fields.
            var einlagerungResult = MobileSammelBuchungResultDtoExtensions.Map(source);

            var freierWareneinganResult = new FreierWareneingangResult
            {
                LieferantenBestellungKey = source.LieferantenBestellungKey?.klieferantenBestellung ?? 0,
                LieferantenBestellungNr = source.LieferantenBestellungNr
            };

            // This runs after the initializer, so any value it assigns takes precedence over the
            // two supplier-order fields set above.
            freierWareneinganResult.AssignValuesFrom(einlagerungResult);
            return freierWareneinganResult;
        }
    }
}
