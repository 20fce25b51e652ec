/*
 * Adds a current and an overall quantity for an article in a box to the condition-carrying
 * article, without the stock-info fields; its copy step runs after the condition is copied.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelInBox : MobileArtikelWithZustandDto
    {
        [DataMember]
        public decimal MengeAktuell { get; set; }

        [DataMember]
        public decimal MengeInsgesammt { get; set; }

        public override void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            base.AssignValuesFromObject(mobileArtikelDto);

            if (mobileArtikelDto is MobileArtikelInBox mobileArtikelInBox)
            {
                MengeAktuell = mobileArtikelInBox.MengeAktuell;
                MengeInsgesammt = mobileArtikelInBox.MengeInsgesammt;
            }
        }
    }
}
