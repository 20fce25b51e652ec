/*
 * Identifies one return by its key and number.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Retoure;

public class MobileRetoureDto
{
    public RetoureKey RetoureKey { get; set; }

    public string RetoureNr { get; set; }
}
