/*
 * Adds the storage-slot name to the base box-slot data for search hits.
 */
using System.Runtime.Serialization;
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz
{
    public class MobileBoxPlatzSearchResultDto : MobileBoxPlatzDto
    {
        [DataMember]
        public string WarenlagerPlatz { get; set; }
    }
}
