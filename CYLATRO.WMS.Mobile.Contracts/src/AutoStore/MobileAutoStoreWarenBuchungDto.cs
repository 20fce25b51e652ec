/*
 * Books goods at an AutoStore port against a bin by their integer ids, together with close and
 * next-bin options; both option objects start as null.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStoreWarenBuchungDto
    {
        [DataMember]
        public int PortId { get; set; }

        [DataMember]
        public int BinId { get; set; }

        [DataMember]
        public MobileAutoStoreCloseBinOptionsDto CloseBinOptions { get; set; } = null!;

        [DataMember]
        public MobileAutoStoreRequestBinOptionsDto NextBinOptions { get; set; } = null!;
    }
}
