/*
 * Describes one workflow event by its id, its object id, a display name and its group.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects;

public class MobileEventInfoDto
{
	public int Id { get; set; }

	public WorkflowObjectId ObjectId { get; set; }

	public string DisplayName { get; set; }

	public int GroupKey { get; set; }

	public string GroupName { get; set; }
}
