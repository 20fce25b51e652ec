/*
 * Carries a feedback message together with a context string.
 */
using System.Runtime.Serialization;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.Diagnostics
{
    public class MobileFeedbackDto
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Context { get; set; }
    }
}
