using System.Collections.Generic;
using System.Runtime.Serialization;
using CYLATRO.Data.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz
{
    /// <summary>
    /// The box ids here use the key type from CYLATRO.Data.Contracts, not the mobile keys
    /// namespace.
    /// </summary>
    public class MobileTransferBoxDto
    {
        [DataMember]
        public List<LhmKey> BoxIds { get; set; }
    }
}
