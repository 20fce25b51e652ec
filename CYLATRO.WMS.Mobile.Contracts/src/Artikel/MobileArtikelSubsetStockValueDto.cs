using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// The value actually measured for one dimension of a subset, together with its ground value.
    /// </summary>
    public class MobileArtikelSubsetStockValueDto
    {
        /// <summary>
        /// Dimension key of the dimension that holds the value.
        /// </summary>
        [DataMember]
        public DimensionKey DimensionKey { get; set; }

        /// <summary>
        /// Internal name of the dimension.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Display name of the dimension with the unit. (e.g. "Länge (m)")
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// Short version of dimension display name mainly used for the input placeholder. (e.g. "Länge")
        /// </summary>
        [DataMember]
        public string DisplayShortName { get; set; }

        /// <summary>
        /// Gets the groundvalue of the dimension / position
        /// </summary>
        [DataMember]
        public decimal GroundValue { get; set; }

        /// <summary>
        /// Gets the value of the dimension / position
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the dimension / position.
        /// </summary>
        [DataMember]
        public decimal? MinValue { get; set; }

        /// <summary>
        /// The definition knows dimensions that cannot be extended.
        /// </summary>
        /// <remarks>
        /// This should only be true for dynamically calculated dimensions that cannot be influenced by the client.
        /// </remarks>
        [DataMember]
        public bool CanBeExtend { get; set; }

        /// <summary>
        /// Key of the unit this value is measured in.
        /// </summary>
        /// <remarks>
        /// This should always be the same key as defined in the corresponding <see cref="MobileArtikelSubsetGroundValueDto"/>.
        /// </remarks>
        [DataMember]
        public MassEinheitKey MeasurementUnitKey { get; set; }
    }
}
