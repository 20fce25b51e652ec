/*
 * Carries a bug report: the user's message, the exception message and stack trace, a context
 * string, and free-form string key/value extras.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics
{
    public class MobileBugReportDto
    {
        [DataMember]
        public string UserMessage { get; set; }

        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public string StackTrace { get; set; }

        [DataMember]
        public string Context { get; set; }

        [DataMember]
        public Dictionary<string, string> AdditionalInformation { get; set; }
    }
}
