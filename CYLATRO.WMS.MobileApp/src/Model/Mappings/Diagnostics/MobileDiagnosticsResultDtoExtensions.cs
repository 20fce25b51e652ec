/*
 * Turns a MobileDiagnosticsResultDto into the shared-core DiagnosticsResult, copying the three
 * flags and the Message, Support and Url values one to one, with no checks or defaults.
 */
using CYLATRO.MobileApp.Shared.Core.Model.Diagnostics;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Diagnostics
{
    public static class MobileDiagnosticsResultDtoExtensions
    {
        /// <summary>
        /// A null source throws NullReferenceException on the first property read rather than
        /// returning null.
        /// </summary>
        public static DiagnosticsResult Map(this MobileDiagnosticsResultDto source)
        {
            return new DiagnosticsResult
            {
                HasSolution = source.HasSolution,
                ServerUpdateAvailable = source.ServerUpdateAvailable,
                ServerUpdateWithBugFixAvailable = source.ServerUpdateWithBugFixAvailable,
                Message = source.Message,
                Support = source.Support,
                Url = source.Url
            };
        }
    }
}
