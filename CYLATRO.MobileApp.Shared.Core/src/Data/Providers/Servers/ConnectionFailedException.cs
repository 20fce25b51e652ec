namespace CYLATRO.MobileApp.Shared.Core.Data.Providers.Servers
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception if a service connection failed.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ConnectionFailedException : Exception
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionFailedException"/> Exception.
        /// </summary>
        public ConnectionFailedException()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionFailedException"/> Exception.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public ConnectionFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionFailedException"/> Exception.
        /// </summary>
        /// <param name="exception">The exception that exactly describes the failed connection attempt.</param>
        public ConnectionFailedException(ConnectionFailedException exception)
            : base(exception.Message)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionFailedException"/> Exception.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public ConnectionFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ConnectionFailedException"/> Exception.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected ConnectionFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
