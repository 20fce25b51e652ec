using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// A concrete subset with its measured values. For example, with a reference unit of 1 m², a
    /// piece of 5 m by 10 m gives a Factor of 50, and Quantity counts the pieces of that size.
    /// </summary>
    public class MobileArtikelSubsetStockDto
    {
        /// <summary>
        /// Key of the definition this subset is based on.
        /// </summary>
        [DataMember]
        public DefinitionKey DefinitionKey { get; set; }

        /// <summary>
        /// Name / Label of the definition (e.g. name of the box).
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <summary>
        /// The formula used to calculate the stock value of the subset.
        /// </summary>
        /// <example>
        /// Height={0}; Width={1}; Length={2}; Quantity={3}
        /// </example>
        [DataMember]
        public string StockFormula { get; set; }

        /// <summary>
        /// Key of the unit, the stock values are stored in.
        /// </summary>
        [DataMember]
        public MassEinheitKey MeasurementUnitKey { get; set; }

        /// <summary>
        /// Detailed dimensions values of the subset (e.g. length, width, height).
        /// </summary>
        [DataMember]
        public List<MobileArtikelSubsetStockValueDto> StockValues { get; set; }

        /// <summary>
        /// List of avaliable units for this definition.
        /// </summary>
        [DataMember]
        public List<MobileArtikelSubsetMeasurementUnitDto> MeasurementUnits { get; set; }

        /// <summary>
        /// Key of the product, this subset belongs too.
        /// </summary>
        [DataMember]
        public ArtikelKey ArtikelKey { get; set; }

        /// <summary>
        /// Unique name of the portion.
        /// </summary>
        [DataMember]
        public string SubsetNumber { get; set; }

        /// <summary>
        /// Calculated factor in relation to the definition's reference unit.
        /// </summary>
        /// <remarks>
        /// For definitions with <see langword="1 m²"/> as its reference unit:
        /// A portion of <see langword="5 m x 10 m"/> has a factor of <see langword="50"/>.
        /// </remarks>
        [DataMember]
        public decimal Factor { get; set; }

        /// <summary>
        /// Quantity of this subset on hand.
        /// </summary>
        [DataMember]
        public int Quantity { get; set; }
    }
}
