/*
 * A measurement unit that has a key, name, unit code and factor; MeasurementUnitKey fields
 * elsewhere refer to its Key.
 */
namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelSubsetMeasurementUnit
    {
        public int Key { get; set; }

        public string Name { get; set; }

        public string UnitCode { get; set; }

        public decimal Factor { get; set; }
    }
}
