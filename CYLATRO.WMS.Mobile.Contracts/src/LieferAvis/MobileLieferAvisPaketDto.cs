/*
 * Wraps just the key of a LieferAvis package and nothing else.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.LieferAvis
{
    public class MobileLieferAvisPaketDto
    {
        [DataMember]
        public LieferAvisPaketKey LieferAvisPaketKey { get; set; }
    }
}
