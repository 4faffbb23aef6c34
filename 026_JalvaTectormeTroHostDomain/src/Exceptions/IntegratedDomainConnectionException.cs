namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when the server cannot connect to an integrated domain to fetch the users
    /// </summary>
    public class IntegratedDomainConnectionException : Exception
    {
        /// <summary>
        /// Null unless it is set directly or passed to a constructor that takes domainName. The
        /// serialization constructor does not read it, so it is null after deserialization.
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Creates a new instance of IntegratedDomainConnectionException
        /// </summary>
        public IntegratedDomainConnectionException() { }

        /// <summary>
        /// Creates a new instance of IntegratedDomainConnectionException
        /// </summary>
        /// <param name="message">Exception message</param>
        public IntegratedDomainConnectionException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of IntegratedDomainConnectionException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="domainName">Name of the domain</param>
        public IntegratedDomainConnectionException(string message, string domainName) : base(message) { DomainName = domainName; }

        /// <summary>
        /// Creates a new instance of IntegratedDomainConnectionException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="inner">Inner exception</param>
        public IntegratedDomainConnectionException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Creates a new instance of IntegratedDomainConnectionException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="inner">Inner exception</param>
        /// <param name="domainName">Name of the domain</param>
        public IntegratedDomainConnectionException(string message, Exception inner, string domainName) : base(message, inner) { DomainName = domainName; }

        /// <summary>
        /// Creates a new instance of IntegratedDomainConnectionException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected IntegratedDomainConnectionException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Returns a string representation of the exception.
        /// </summary>
        /// <returns>A string representation of the exception.</returns>
        public override string ToString()
        {
            // Puts the domain name ahead of the standard exception text. A null DomainName becomes
            // an empty string, so the text then starts with a colon and CRLF. With "corp", the
            // result is "corp:" plus CRLF plus the base text.
            return $"{DomainName}:\r\n{base.ToString()}";
        }
    }
}
