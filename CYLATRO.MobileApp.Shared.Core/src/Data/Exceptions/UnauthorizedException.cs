/*
 * Exception for refused authorization; its constructors only pass a message and an inner exception
 * on to Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace CYLATRO.MobileApp.Shared.Core.Data.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class UnauthorizedException : Exception
    {
        /// <summary>
        /// Passes string.Empty instead of no message, so Message is empty rather than the
        /// framework's default text.
        /// </summary>
        public UnauthorizedException()
            : base(string.Empty) { }

        public UnauthorizedException(string message)
            : base(message) { }

        public UnauthorizedException(string message, Exception innerException)
            : base(message, innerException) { }

        protected UnauthorizedException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
