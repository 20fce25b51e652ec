/*
 * Describes a Bereich for Nachschub Produktion: its area, workbench and storage-slot keys, a Name,
 * a SearchKeyword and a decimal Menge.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Picklisten.Nachschub
{
    public class MobileBereichForNachschubProduktionDto 
    {
        [DataMember]
        public WarenLagerBereichKey BereichKey { get; set; }

        [DataMember]
        public WorkbenchKey WorkbenchKey { get; set; }

        [DataMember]
        public WarenLagerPlatzKey LagerPlatzKey { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string SearchKeyword { get; set; }

        [DataMember]
        public decimal Menge { get; set; }
    }
}
