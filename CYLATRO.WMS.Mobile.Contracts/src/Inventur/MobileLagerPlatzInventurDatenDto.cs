/*
 * Holds the inventory state of one storage slot: its key and name, the articles counted on it, and
 * SollMengeAufPlatz. It is the type that the obsolete slot fields of MobileInventurDatenDto point
 * to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur
{
    public class MobileLagerPlatzInventurDatenDto
    {
        [DataMember]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        [DataMember]
        public string WarenLagerPlatzName { get; set; }

        [DataMember]
        public List<MobileArtikelInventurDto> GezaehlteArtikelAufPlatz { get; set; }

        [DataMember]
        public decimal SollMengeAufPlatz { get; set; }
    }
}
