/*
 * Bundles a subset pick: a Stueckzahl, the SubsetValues list, the pick-list position key and a
 * WarenLagerEingangIndex int. Nothing here bounds that index against any list.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobileSubsetPickInputDto
    {
        [DataMember]
        public decimal Stueckzahl { get; set; }

        [DataMember]
        public List<MobileArtikelSubsetValueDto> SubsetValues { get; set; }

        [DataMember]
        public PicklistePosKey PicklistePos { get; set; }

        [DataMember]
        public int WarenLagerEingangIndex { get; set; }
    }
}
