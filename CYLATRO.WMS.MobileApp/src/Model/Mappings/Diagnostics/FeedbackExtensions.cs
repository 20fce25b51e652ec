/*
 * Builds a MobileFeedbackDto from a Feedback by copying only Message and Context; a null source
 * throws on the first property read.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Diagnostics
{
    public static class FeedbackExtensions
    {
        public static MobileFeedbackDto Map(this Feedback source)
        {
            return new MobileFeedbackDto
            {
                Message = source.Message,
                Context = source.Context
            };
        }
    }  
}
