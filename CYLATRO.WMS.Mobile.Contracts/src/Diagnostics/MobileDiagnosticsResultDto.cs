/*
 * Returns a diagnosis outcome: whether a solution exists, whether a server update or one with a
 * bug fix is available, and message, support and Url text.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics
{
    public class MobileDiagnosticsResultDto
    {
        [DataMember]
        public bool HasSolution { get; set; }

        [DataMember]
        public bool ServerUpdateAvailable { get; set; }

        [DataMember]
        public bool ServerUpdateWithBugFixAvailable { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Support { get; set; }

        [DataMember]
        public string Url { get; set; }
    }
}
