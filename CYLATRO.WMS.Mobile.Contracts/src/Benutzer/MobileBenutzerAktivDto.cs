/*
 * Records an active user session: user name and key, computer name, a custom string and the time
 * of the last action, with offset.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer
{
    /// <summary>
    /// This attribute also admits the type to runtime field serialization.
    /// </summary>
    [Serializable]
    public class MobileBenutzerAktivDto
    {
        [DataMember]
        public string BenutzerName { get; set; }

        [DataMember]
        public string Rechnername { get; set; }

        [DataMember]
        public string Custom { get; set; }

        [DataMember]
        public DateTimeOffset LetzteAktion { get; set; }

        [DataMember]
        public BenutzerKey BenutzerKey { get; set; }
    }
}
