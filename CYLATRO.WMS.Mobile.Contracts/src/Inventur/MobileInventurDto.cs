/*
 * Summarizes one inventory by its creation time, key, comment, status, VerbliebeneElemente count
 * and IsCreatedMobile flag. Status is a bare int, so no enum here defines what its values mean.
 */
using System;
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Inventur
{
    public class MobileInventurDto
    {
        [DataMember]
        public DateTime AngelegtAm { get; set; }

        [DataMember]
        public WMSInventurKey InventurKey { get; set; }

        [DataMember]
        public string Kommentar { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public int VerbliebeneElemente { get; set; }

        [DataMember]
        public bool IsCreatedMobile { get; set; }
    }
}
