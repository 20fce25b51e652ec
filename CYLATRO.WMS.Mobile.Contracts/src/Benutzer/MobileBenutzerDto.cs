/*
 * Holds a user's display name, login name and user key, and is the base of the contact-details
 * type.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer
{
    public class MobileBenutzerDto
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string LoginName { get; set; }

        public BenutzerKey BenuterKey { get; set; }
    }
}
