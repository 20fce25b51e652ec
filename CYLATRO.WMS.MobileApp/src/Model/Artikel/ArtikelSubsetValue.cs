/*
 * One measured value of a subset dimension in a given unit.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetValue
    {
        public int DimensionKey { get; set; }

        public decimal Value { get; set; }

        public int MeasurementUnitKey { get; set; }

        /// <summary>
        /// MemberwiseClone is a shallow copy, but all three fields are value types, so the clone is
        /// fully independent.
        /// </summary>
        public ArtikelSubsetValue Clone() => MemberwiseClone() as ArtikelSubsetValue;
    }
}
