/*
 * Holds two printer names, each matched by its number to a copy count: Drucker1 goes with Kopien1
 * and Drucker2 with Kopien2.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken
{
    public class MobileVorlagensetEinstellungDto
    {
        [DataMember]
        public string Drucker1 { get; set; }

        [DataMember]
        public string Drucker2 { get; set; }

        [DataMember]
        public int Kopien1 { get; set; }

        [DataMember]
        public int Kopien2 { get; set; }
    }
}
