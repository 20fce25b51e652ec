/*
 * Pairs a return status key with its display name.
 */
using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Retoure;

public class MobileRetourenStatusDto
{
    public RetoureStatusKey StatusKey { get; set; }

    public string Name { get; set; }
}
