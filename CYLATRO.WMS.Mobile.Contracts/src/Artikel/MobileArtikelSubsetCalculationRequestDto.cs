/*
 * Sends a list of subset dimension values, each with a dimension key, a value and a unit, as a
 * calculation request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelSubsetCalculationRequestDto
    {
        [DataMember]
        public List<MobileArtikelSubsetValueDto> Values { get; set; }
    }
}
