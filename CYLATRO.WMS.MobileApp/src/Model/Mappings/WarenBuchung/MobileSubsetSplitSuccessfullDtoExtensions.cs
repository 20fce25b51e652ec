/*
 * Turns the server's result of a subset split into the app's SubsetSplitSuccessfull model, copying
 * the value, target quantity, rest value and the stocked-out-rest flag.
 */
using CYLATRO.WMS.MobileApp.Model.Mappings.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;
using Target = CYLATRO.WMS.MobileApp.Model.WarenBuchung.SubsetSplitSuccessfull;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class MobileSubsetSplitSuccessfullDtoExtensions
    {
        public static Target Map(this MobileSubsetSplitSuccessfullDto source)
        {
            return new Target
            {
                DimensionKey = source.DimensionKey?.kDimension ?? 0,
                DisplayName = source.DisplayName,
                Value = source.Value,
                TargetQuantity = source.TargetQuantity,
                RestValue = source.RestValue,
                MeasurementUnit = source.MeasurementUnit?.Map(),
                StockedOutRest = source.StockedOutRest
            };
        }
    }
}
