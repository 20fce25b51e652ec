/*
 * Describes a client by name, unique id and IP address, all nullable strings that start as null.
 */
using System.Runtime.Serialization;

#nullable enable

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer
{
    public class MobileMobileBenutzerDto
    {
        [DataMember]
        public string? Name { get; set; } = null!;

        [DataMember]
        public string? UniqueId { get; set; } = null!;

        [DataMember]
        public string? IpAddress { get; set; }
    }
}
