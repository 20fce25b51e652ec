/*
 * Carries image bytes with their BildKey and two integer sizes, Breite and Hoehe. Nothing here
 * checks those sizes against the bytes.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Image
{
    public class MobileImageDto
    {
        [DataMember]
        public BildKey BildKey { get; set; }

        [DataMember]
        public byte[] Bild { get; set; }

        [DataMember]
        public int Breite { get; set; }

        [DataMember]
        public int Hoehe { get; set; }
    }
}
