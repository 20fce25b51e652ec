using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// One unit that can be chosen for a subset. Factor converts the unit into the reference unit.
    /// </summary>
    public class MobileArtikelSubsetMeasurementUnitDto
    {
        /// <summary>
        /// Key of the unit.
        /// </summary>
        [DataMember]
        public MassEinheitKey MeasurementUnitKey { get; set; }

        /// <summary>
        /// Name of the unit.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Unit code of the unit.
        /// </summary>
        [DataMember]
        public string UnitCode { get; set; }

        /// <summary>
        /// Conversion factor for this unit relative to the reference unit of the
        /// definition's base dimension.
        /// </summary>
        [DataMember]
        public decimal Factor { get; set; }
    }
}
