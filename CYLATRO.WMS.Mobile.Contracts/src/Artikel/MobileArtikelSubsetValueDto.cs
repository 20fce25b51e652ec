using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// One dimension value entered by the client, given in the chosen unit.
    /// </summary>
    public class MobileArtikelSubsetValueDto
    {
        /// <summary>
        /// The dimension key identifying the value position.
        /// </summary>
        [DataMember]
        public DimensionKey DimensionKey { get; set; }

        /// <summary>
        /// The dimension value the client calculated.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }

        /// <summary>
        /// Key of the processed unit.
        /// </summary>
        [DataMember]
        public MassEinheitKey MeasurementUnitKey { get; set; }
    }
}
