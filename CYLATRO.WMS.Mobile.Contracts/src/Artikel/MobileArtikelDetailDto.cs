/*
 * Holds one article detail as three strings: a name, an alternative custom name and its value.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelDetailDto
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string CustomName { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
