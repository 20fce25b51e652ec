/*
 * Options for closing a bin; Content starts as null until assigned or deserialized.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStoreCloseBinOptionsDto
    {
        [DataMember]
        public MobileAutoStoreBinContentDto Content { get; set; } = null!;
    }
}
