/*
 * Carries inventory data: the MhdOrChargeArtikel list, plus single storage-slot fields that are
 * obsolete in favour of MobileLagerPlatzInventurDatenDto, which holds the same three fields under
 * the same names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur
{
    public class MobileInventurDatenDto
    {
        [DataMember]
        public List<MobileArtikelSpeicherMitMhdChargeDto> MhdOrChargeArtikel { get; set; }

        /// <summary>
        /// Obsolete only marks these members. They remain data members and still carry values as
        /// before.
        /// </summary>
        [DataMember]
        [Obsolete("WarenLagerPlatzKey is obsolete. Use MobileLagerPlatzInventurDatenDto instead.")]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        [DataMember]
        [Obsolete("WarenLagerPlatzName is obsolete. Use MobileLagerPlatzInventurDatenDto instead.")]
        public string WarenLagerPlatzName { get; set; }

        [DataMember]
        [Obsolete("GezaehlteArtikelAufPlatz is obsolete. Use MobileLagerPlatzInventurDatenDto instead.")]
        public List<MobileArtikelInventurDto> GezaehlteArtikelAufPlatz { get; set; }
    }
}
