/*
 * Converts a shared-core BugReport into the MobileBugReportDto, copying the message, stack and
 * context fields straight across.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Diagnostics
{
    public static class BugReportExtensions
    {
        public static MobileBugReportDto Map(this BugReport source)
        {
            // AdditionalInformation is copied into a new Dictionary, so later edits to the
            // report's dictionary don't reach the DTO; a null dictionary stays null.
            return new MobileBugReportDto
            {
                UserMessage = source.UserMessage,
                ExceptionMessage = source.ExceptionMessage,
                StackTrace = source.StackTrace,
                Context = source.Context,
                AdditionalInformation = source.AdditionalInformation != null ? new Dictionary<string, string>(source.AdditionalInformation) : null
            };
        }
    }  
}
