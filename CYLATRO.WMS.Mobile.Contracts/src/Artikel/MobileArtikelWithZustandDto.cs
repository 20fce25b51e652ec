/*
 * Adds an article condition to the base article; its copy step runs after the base fields and
 * takes Zustand only from a source of this type or a subclass.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelWithZustandDto : MobileArtikelDto
    {
        [DataMember]
        public Zustand.MobileZustandDto Zustand { get; set; }

        public override void AssignValuesFromObject(MobileArtikelDto other)
        {
            base.AssignValuesFromObject(other);

            if (other is MobileArtikelWithZustandDto mobileArtikelWithZustandDto)
            {
                Zustand = mobileArtikelWithZustandDto.Zustand;
            }
        }
    }
}
