namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when the informed domain is already registered on the print server
    /// </summary>
    [Serializable]
    public class DomainAlreadyRegisteredException : Exception
    {
        /// <summary>
        /// Creates a new instance of DomainAlreadyRegisteredException
        /// </summary>
        public DomainAlreadyRegisteredException() { }

        /// <summary>
        /// Creates a new instance of DomainAlreadyRegisteredException
        /// </summary>
        /// <param name="message">Exception message</param>
        public DomainAlreadyRegisteredException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of DomainAlreadyRegisteredException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public DomainAlreadyRegisteredException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Creates a new instance of DomainAlreadyRegisteredException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected DomainAlreadyRegisteredException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
