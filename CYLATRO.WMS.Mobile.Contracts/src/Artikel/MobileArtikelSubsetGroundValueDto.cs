using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// One dimension of a subset definition, with its ground value and optional limits. A null
    /// MinValue or MaxValue means that limit is not set.
    /// </summary>
    public class MobileArtikelSubsetGroundValueDto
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
        /// Gets or sets the minimum value of the dimension / position.
        /// </summary>
        [DataMember]
        public decimal? MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the dimension / position.
        /// </summary>
        [DataMember]
        public decimal? MaxValue { get; set; }

        /// <summary>
        /// The definition knows dimensions that cannot be extended.
        /// </summary>
        /// <remarks>
        /// This should only be true for dynamically calculated dimensions that cannot be influenced by the client.
        /// </remarks>
        [DataMember]
        public bool CanBeExtend { get; set; }
    }
}
