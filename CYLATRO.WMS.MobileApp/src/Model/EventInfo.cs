/*
 * Describes one workflow event by id, workflow object id and display name, plus a group key and a
 * group name.
 */
namespace CYLATRO.WMS.MobileApp.Model
{
	public class EventInfo
	{
		#region Properties

		public int Id { get; set; }

		public WorkflowObjectId ObjectId { get; set; }

		public string DisplayName { get; set; }

		public int GroupKey { get; set; }

		public string GroupName { get; set; }

		#endregion
	}
}
