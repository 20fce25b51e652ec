/*
 * Describes an article from a sales order in a return: status name and status type, return reason
 * with comments, return number and keys, delivery-note position key, and current versus ordered
 * quantity.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    /// <summary>
    /// This type does not override AssignValuesFromObject, so copying into it fills only the
    /// inherited fields and leaves the return fields untouched.
    /// </summary>
    public class MobileArtikelFromAuftragWithRetourenStatusDto : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public string StatusName { get; set; }

        [DataMember]
        public RetoureStatusTyp RetourenPosStatus { get; set; }

        [DataMember]
        public MobileRetoureGrundDto Grund { get; set; }

        [DataMember]
        public string GrundKommentar { get; set; }

        [DataMember]
        public string ZustandKommentar { get; set; }

        [DataMember]
        public string RetoureNr { get; set; }

        [DataMember]
        public decimal MengeAktuell { get; set; }

        [DataMember]
        public decimal MengeAuftrag { get; set; }

        [DataMember]
        public RetoureKey RetoureKey { get; set; }

        [DataMember]
        public RetourePosKey RetourePosKey { get; set; }

        [DataMember]
        public LieferscheinPosKey LieferscheinPosKey { get; set; }
    }
}
