/*
 * Bundles the print template sets and the workflow events into one object, held as two lists.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Drucken;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileAdditionalOptionsDto
{
	public List<MobileVorlagensetDto> DruckVorlagenSets { get; set; }

	public List<MobileEventInfoDto> WorkflowEvents { get; set; }
}
