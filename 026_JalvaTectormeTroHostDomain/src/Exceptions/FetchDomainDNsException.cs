namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when the distinguished names of a domain cannot be fetched.
    /// </summary>
    public class FetchDomainDNsException : Exception
    {
        /// <summary>
        /// Creates a new instance of FetchDomainDNsException
        /// </summary>
        public FetchDomainDNsException() { }

        /// <summary>
        /// Creates a new instance of FetchDomainDNsException
        /// </summary>
        /// <param name="message">Exception message</param>
        public FetchDomainDNsException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of FetchDomainDNsException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public FetchDomainDNsException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Creates a new instance of FetchDomainDNsException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected FetchDomainDNsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
