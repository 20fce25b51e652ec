/*
 * Bundles the Mde licence, a flag for the MhdChargenSeriennummern licence, and a list of process
 * licences of type MobileMdeLizenz.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lizenz
{
    public class MobileMdeLizenzDto
    {
        [DataMember]
        public MobileLizenzDto MdeLizenz { get; set; }

        [DataMember]
        public bool MhdChargenSeriennummernLizenz { get; set; }

        [DataMember]
        public List<MobileMdeLizenz> ProzessLizenzen { get; set; }
    }
}
