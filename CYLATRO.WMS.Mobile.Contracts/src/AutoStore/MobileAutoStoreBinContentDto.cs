/*
 * Describes a bin's content as one decimal capacity, carried by the close-bin options.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    public class MobileAutoStoreBinContentDto
    {
        [DataMember]
        public decimal Capacity { get; set; }
    }
}
