/*
 * Carries a name together with the raw bytes of an image.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Image
{
    public class MobileFileImageDto
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public byte[] Bild { get; set; }
    }
}
