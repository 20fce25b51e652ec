/*
 * Exception for refused content that also carries a content object and an index string; no
 * constructor sets these two, so whoever throws it has to assign Content and Index afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace CYLATRO.MobileApp.Shared.Core.Data.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ForbiddenContentException : Exception
    {
        public ForbiddenContentException() { }

        public ForbiddenContentException(string message)
            : base(message) { }

        public ForbiddenContentException(string message, Exception innerException)
            : base(message, innerException) { }

        protected ForbiddenContentException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public object Content { get; set; }

        public string Index { get; set; }
    }
}
