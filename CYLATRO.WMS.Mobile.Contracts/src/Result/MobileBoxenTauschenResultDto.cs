/*
 * Reports the outcome of swapping two box places: the source, the target, and whether the boxes
 * were empty. The only constructor takes all three values.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.BoxPlatz;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Result;

public class MobileBoxenTauschenResultDto
{
	public MobileBoxenTauschenResultDto(MobileBoxPlatzDto fromBoxPlatz, MobileBoxPlatzDto toBoxPlatz, bool areBoxesEmpty)
	{
		FromBoxPlatz = fromBoxPlatz;
		ToBoxPlatz = toBoxPlatz;
		AreBoxesEmpty = areBoxesEmpty;
	}

	public MobileBoxPlatzDto FromBoxPlatz { get; set; }

	public MobileBoxPlatzDto ToBoxPlatz { get; set; }

	public bool AreBoxesEmpty { get; set; }
}
