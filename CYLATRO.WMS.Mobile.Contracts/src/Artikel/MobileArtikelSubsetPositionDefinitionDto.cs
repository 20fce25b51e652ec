using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// The placeholders in StockFormula are numbered in order, so GroundValues is expected to
    /// follow the same order as the formula.
    /// </summary>
    public class MobileArtikelSubsetPositionDefinitionDto
    {
        /// <summary>
        /// Key of the definition this position is part of.
        /// </summary>
        [DataMember]
        public DefinitionKey DefinitionKey { get; set; }

        /// <summary>
        /// Name / Label of the position (e.g. name of the box).
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// The formula used to calculate the groundvalue of the position.
        /// </summary>
        /// <example>
        /// Height={0}; Width={1}; Length={2}; Quantity={3}
        /// </example>
        [DataMember]
        public string StockFormula { get; set; }

        /// <summary>
        /// Key of the unit, the groundvalues and stockvalues are stored in.
        /// </summary>
        [DataMember]
        public MassEinheitKey MeasurementUnitKey { get; set; }

        /// <summary>
        /// Listing of dimensions of the definition.
        /// </summary>
        [DataMember]
        public List<MobileArtikelSubsetGroundValueDto> GroundValues { get; set; }

        /// <summary>
        /// List of avaliable units for this dimension.
        /// </summary>
        [DataMember]
        public List<MobileArtikelSubsetMeasurementUnitDto> MeasurementUnits { get; set; }
    }
}
