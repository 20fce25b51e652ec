/*
 * Returns the result of a subset calculation as a single decimal stock factor.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelSubsetCalculationResponseDto
    {
        [DataMember]
        public decimal BestandsFaktor { get; set; }
    }
}
