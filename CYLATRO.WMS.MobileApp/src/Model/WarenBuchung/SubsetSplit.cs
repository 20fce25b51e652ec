/*
 * Request to split a subset: dimension, value, target quantity, measurement unit, article, subset
 * number, and whether to book out the rest.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenBuchung
{
    public class SubsetSplit
    {
        public int DimensionKey { get; set; }

        public decimal Value { get; set; }

        public int TargetQuantity { get; set; }

        public int MeasurementUnitKey { get; set; }
        
        public int ArtikelKey { get; set; }

        public string SubsetNumber { get; set; }

        public bool StockOutRest { get; set; }
    }
}
