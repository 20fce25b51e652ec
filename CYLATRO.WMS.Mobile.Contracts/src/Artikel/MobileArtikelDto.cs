/*
 * Root of the article transfer types, with key, barcode, name, number and notes; its virtual
 * AssignValuesFromObject starts the copy chain that overriding subclasses extend.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Artikel
{
    public class MobileArtikelDto
    {
        [DataMember]
        public ArtikelKey ArtikelKey { get; set; }

        [DataMember]
        public string Barcode { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Nummer { get; set; }

        [DataMember]
        public List<MobileHinweisDto> Hinweise { get; set; }

        /// <summary>
        /// A null source throws NullReferenceException here, before any subclass type check runs.
        /// Hinweise receives the source's list reference, so both objects share one list.
        /// </summary>
        public virtual void AssignValuesFromObject(MobileArtikelDto mobileArtikelDto)
        {
            ArtikelKey = mobileArtikelDto.ArtikelKey;
            Barcode = mobileArtikelDto.Barcode;
            Name = mobileArtikelDto.Name;
            Nummer = mobileArtikelDto.Nummer;
            Hinweise = mobileArtikelDto.Hinweise;
        }
    }
}
