/*
 * Returns how many boxes were transferred together with a list of per-LHM errors, which starts
 * empty and cannot be replaced.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileTransferBoxSuccessfulDto
{
    public int NumberOfTransferredBoxes { get; set; }

    public List<MobileLhmErrorDto> Errors { get; } = [];
}
