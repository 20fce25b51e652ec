/*
 * Carries a replenishment-list article line: requested Menge, quantity on the storage place, and
 * that place's name and key, on top of the inherited storage-place fields.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelAufNachschubliste : MobileArtikelAufWarenLagerPlatzItem
    {
        [DataMember]
        public decimal Menge { get; set; }

        [DataMember]
        public decimal MengeAufLagerplatz { get; set; }

        [DataMember]
        public string WarenlagerPlatzName { get; set; }

        [DataMember]
        public WarenLagerPlatzKey WarenLagerPlatzKey { get; set; }

        /// <summary>
        /// The base levels copy first, so a plain MobileArtikelDto source still sets the shared
        /// fields; these four change only when the source is this type too.
        /// </summary>
        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            if (mobileArtikelDto is MobileArtikelAufNachschubliste mobileArtikelAufNachschubliste)
            {
                Menge = mobileArtikelAufNachschubliste.Menge;
                MengeAufLagerplatz = mobileArtikelAufNachschubliste.MengeAufLagerplatz;
                WarenlagerPlatzName = mobileArtikelAufNachschubliste.WarenlagerPlatzName;
                WarenLagerPlatzKey = mobileArtikelAufNachschubliste.WarenLagerPlatzKey;
            }
        }
    }
}
