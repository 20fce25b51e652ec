/*
 * Holds a licence's Active flag and an integer Limited value.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lizenz
{
    public class MobileLizenzDto
    {
        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public int Limited { get; set; }
    }
}
