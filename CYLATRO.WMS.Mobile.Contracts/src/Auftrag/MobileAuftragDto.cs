/*
 * Summarises a sales order or return for the mobile client: order key and number, return key and
 * number, creation and delivery dates, customer name and address.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Auftrag
{
    public class MobileAuftragDto
    {
        [DataMember]
        public VerkaufAuftragKey AuftragKey { get; set; }

        [DataMember]
        public RetoureKey RetourenKey { get; set; }

        [DataMember]
        public string RetourenNr { get; set; }

        [DataMember]
        public string AuftragsNr { get; set; }

        /// <summary>
        /// These plain DateTime values carry no offset, unlike the DateTimeOffset used in
        /// MobileBenutzerAktivDto.
        /// </summary>
        [DataMember]
        public DateTime Erstellt { get; set; }

        [DataMember]
        public DateTime Lieferdatum { get; set; }

        [DataMember]
        public string Kundenname { get; set; }

        [DataMember]
        public string Adresse { get; set; }
    }
}
