/*
 * Result of a subset split: dimension and display name, value, target quantity, remaining value,
 * measurement unit, and whether the rest was booked out.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;

namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class SubsetSplitSuccessfull
    {
        public int DimensionKey { get; set; }

        public string DisplayName { get; set; }

        public decimal Value { get; set; }

        public int TargetQuantity { get; set; }

        public decimal RestValue { get; set; }

        public ArtikelSubsetMeasurementUnit MeasurementUnit { get; set; }
        
        public bool StockedOutRest { get; set; }
    }
}
