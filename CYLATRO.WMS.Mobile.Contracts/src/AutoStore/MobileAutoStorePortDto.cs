/*
 * Identifies an AutoStore port by integer id and links its storage place, which starts as null
 * until assigned.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLagerPlatz;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStorePortDto
    {
        [DataMember]
        public int PortId { get; set; }

        [DataMember]
        public MobileWarenLagerPlatzDto WarenLagerPlatz { get; set; } = null!;
    }
}
