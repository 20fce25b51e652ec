/*
 * Adds the ordered and the delivered quantity of a purchase order line to the stock-info article.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelFromBestellungDto : MobileArtikelWithLagerbestandInfoDto
    {
        [DataMember]
        public decimal Menge { get; set; }

        [DataMember]
        public decimal MengeGeliefert { get; set; }

        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            // Both quantities are copied only from another order article; any other source leaves
            // them unchanged.
            if (mobileArtikelDto is MobileArtikelFromBestellungDto mobileArtikelDtoTyped)
            {
                Menge = mobileArtikelDtoTyped.Menge;
                MengeGeliefert = mobileArtikelDtoTyped.MengeGeliefert;
            }
        }
    }
}
