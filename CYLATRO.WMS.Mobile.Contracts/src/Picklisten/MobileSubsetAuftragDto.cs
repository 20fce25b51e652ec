/*
 * Links subset data to an order position: Stueckzahl, LagerFactor and SubsetDimensionen, plus the
 * pick-list position key, the AuftragPosKey and the AuftragsNummer. AuftragPosKey is a plain int,
 * while PicklistePosKey uses a key type.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten
{
    public class MobileSubsetAuftragDto
    {
        [DataMember]
        public decimal Stueckzahl { get; set; }

        [DataMember]
        public decimal LagerFactor { get; set; }

        [DataMember]
        public string SubsetDimensionen { get; set; }

        [DataMember]
        public PicklistePosKey PicklistePosKey { get; set; }

        [DataMember]
        public int AuftragPosKey { get; set; }

        [DataMember]
        public string AuftragsNummer { get; set; }
    }
}
