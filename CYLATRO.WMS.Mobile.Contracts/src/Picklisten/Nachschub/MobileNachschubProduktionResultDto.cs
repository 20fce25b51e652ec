/*
 * Wraps the list of Nachschub Produktion positions returned as one result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileNachschubProduktionResultDto
    {
        [DataMember]
        public List<MobileNachschubProduktionArtikelDto> Positionen { get; set; }
    }
}
