/*
 * Turns a subset split request from the app into its transfer object, wrapping the dimension,
 * measurement unit and article numbers in contract key types.
 */
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.WarenBuchung
{
    public static class SubsetSplitExtensions
    {
        public static MobileSubsetSplitDto Map(this SubsetSplit source)
        {
            return new MobileSubsetSplitDto
            {
                DimensionKey = new DimensionKey(source.DimensionKey),
                Value = source.Value,
                TargetQuantity = source.TargetQuantity,
                MeasurementUnitKey = new MassEinheitKey(source.MeasurementUnitKey),
                ArtikelKey = new ArtikelKey(source.ArtikelKey),
                SubsetNumber = source.SubsetNumber,
                StockOutRest = source.StockOutRest
            };
        }
    }
}
