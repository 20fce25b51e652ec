/*
 * Extends the user DTO with email, company, phone and an auth id, all plain strings.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer
{
    public class MobileBenutzerContactDetailsDto : MobileBenutzerDto
    {
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Firma { get; set; }

        [DataMember]
        public string Telefon { get; set; }

        [DataMember]
        public string AuthId { get; set; }
    }
}
