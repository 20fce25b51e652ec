/*
 * Carries a Lieferant's key together with Firma, Land, LieferantNr, Ort and Plz. Every field but
 * the key is a plain string, so no format is checked here.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lieferant
{
    public class MobileLieferantDto
    {
        [DataMember]
        public LieferantKey LieferantKey { get; set; }

        [DataMember]
        public string Firma { get; set; }

        [DataMember]
        public string Land { get; set; }

        [DataMember]
        public string LieferantNr { get; set; }

        [DataMember]
        public string Ort { get; set; }

        [DataMember]
        public string Plz { get; set; }
    }
}
