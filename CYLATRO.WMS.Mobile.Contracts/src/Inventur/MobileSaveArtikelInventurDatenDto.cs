/*
 * Carries the outcome of saving counted articles for a storage slot: the VerbliebenePlaetze count,
 * the counted articles, the ErrorArtikel, and the slot's key and name. Both article lists use
 * MobileArtikelInventurDto.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur
{
    public class MobileSaveArtikelInventurDatenDto
    {
        [DataMember]
        public int VerbliebenePlaetze { get; set; }

        [DataMember]
        public List<MobileArtikelInventurDto> GezaehlteArtikelAufPlatz { get; set; }

        [DataMember]
        public List<MobileArtikelInventurDto> ErrorArtikel { get; set; }

        [DataMember]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        [DataMember]
        public string WarenLagerPlatzName { get; set; }
    }
}
