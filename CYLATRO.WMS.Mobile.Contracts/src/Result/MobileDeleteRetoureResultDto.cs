/*
 * Returns the quantity booked out and the key of the return deleted by one delete operation.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileDeleteRetoureResultDto
{
    [DataMember]
    public decimal AusgebuchteMenge { get; set; }

    [DataMember]
    public RetoureKey DeletedRetoureKey { get; set; }
}
