/*
 * Options for requesting a bin: a purpose value and a flag for closing the current bin.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStoreRequestBinOptionsDto
    {
        [DataMember]
        public bool CloseCurrentBin { get; set; }

        [DataMember]
        public MobileAutoStoreRequestBinPurpose Purpose { get; set; }
    }
}
