/*
 * Describes one Nachschubliste entry by its type, a decimal Menge and a BereitsInBearbeitung flag.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Nachschubliste
{
    public class MobileNachschublisteDto
    {
        [DataMember]
        public MobileNachschublisteType Type { get; set; }

        [DataMember]
        public decimal Menge { get; set; }

        [DataMember]
        public bool BereitsInBearbeitung { get; set; }
    }
}
