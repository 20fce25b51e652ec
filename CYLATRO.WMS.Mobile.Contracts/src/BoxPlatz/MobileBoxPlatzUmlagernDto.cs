/*
 * Pairs a source box and a target box with a storage-slot key that is named for the target box.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz
{
    public class MobileBoxPlatzUmlagernDto
    {
        [DataMember]
        public MobileBoxPlatzDto QuellBox { get; set; }

        [DataMember]
        public MobileBoxPlatzDto ZielBox { get; set; }

        [DataMember]
        public WarenLagerPlatzKey ZielBoxPlatz { get; set; }
    }
}
