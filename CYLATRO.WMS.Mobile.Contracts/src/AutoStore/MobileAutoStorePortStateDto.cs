/*
 * Gives a port's mode and its bin, which is nullable, so readers must handle a port with no bin.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStorePortStateDto
    {
        [DataMember]
        public MobileAutoStoreBinDto? Bin { get; set; } = null!;

        [DataMember]
        public MobileAutoStorePortMode Mode { get; set; }
    }
}
