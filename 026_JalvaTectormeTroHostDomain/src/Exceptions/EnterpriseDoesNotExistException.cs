namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when the informed enterprise does not exist.
    /// </summary>
    public class EnterpriseDoesNotExistException : Exception
    {
        /// <summary>
        /// Creates a new instance of EnterpriseDoesNotExistException
        /// </summary>
        public EnterpriseDoesNotExistException() { }

        /// <summary>
        /// Creates a new instance of EnterpriseDoesNotExistException
        /// </summary>
        /// <param name="message">Exception message</param>
        public EnterpriseDoesNotExistException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of EnterpriseDoesNotExistException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public EnterpriseDoesNotExistException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Creates a new instance of EnterpriseDoesNotExistException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected EnterpriseDoesNotExistException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
