/*
 * Exception for failed data access that can carry an HTTP status and a server error id;
 * HttpRestClient throws it for 400, 500 and any status without a dedicated case.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.Serialization;

namespace CYLATRO.MobileApp.Shared.Core.Data.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class DataProviderException : Exception
    {
        public DataProviderException() { }

        public DataProviderException(string message, HttpStatusCode? statusCode = null)
            : base(message)
        {
            StatusCode = statusCode;
        }

        /// <summary>
        /// Copies only the message of the given exception, so StatusCode, ErrorId and the inner
        /// exception are lost.
        /// </summary>
        public DataProviderException(DataProviderException exception)
            : base(exception.Message) { }

        /// <summary>
        /// If this Exception originated from the server, this is the ServerErrorId that was given
        /// </summary>
        public string ErrorId { get; set; }

        public HttpStatusCode? StatusCode { get; set; }

        public DataProviderException(string message, Exception innerException)
            : base(message, innerException) { }

        protected DataProviderException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
