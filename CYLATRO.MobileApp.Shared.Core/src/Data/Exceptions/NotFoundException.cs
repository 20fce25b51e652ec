/*
 * Exception for a missing resource; HttpRestClient throws it with a localized message when the
 * server answers 404 Not Found.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace CYLATRO.MobileApp.Shared.Core.Data.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class NotFoundException : Exception
    {
        public NotFoundException() { }

        public NotFoundException(string message)
            : base(message) { }

        /// <summary>
        /// Takes over only the message of the DataProviderException, so its status code, error id
        /// and inner exception are dropped.
        /// </summary>
        public NotFoundException(DataProviderException exception)
            : base(exception.Message) { }

        public NotFoundException(string message, Exception innerException)
            : base(message, innerException) { }

        protected NotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
