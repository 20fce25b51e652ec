/*
 * Maps a MobileEventInfoDto to the app's EventInfo, copying group, id and display fields.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    public static class MobileDispatcherEventInfoDtoExtensions
    {
        public static EventInfo Map(this MobileEventInfoDto source)
        {
            // ObjectId is converted with an explicit cast to the app's WorkflowObjectId type, not
            // copied as is.
            return new EventInfo()
            {
                GroupKey = source.GroupKey,
                GroupName = source.GroupName,
                Id = source.Id,
                ObjectId = (global::CYLATRO.WMS.MobileApp.Model.WorkflowObjectId)source.ObjectId,
                DisplayName = source.DisplayName
            };
        }
    }
}
