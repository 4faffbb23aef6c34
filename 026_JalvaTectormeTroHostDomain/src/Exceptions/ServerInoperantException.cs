namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when the server is not operating.
    /// </summary>
    public class ServerInoperantException : Exception
    {
        /// <summary>
        /// Creates a new instance of ServerInoperantException
        /// </summary>
        public ServerInoperantException() { }

        /// <summary>
        /// Creates a new instance of ServerInoperantException
        /// </summary>
        /// <param name="message">Exception message</param>
        public ServerInoperantException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of ServerInoperantException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public ServerInoperantException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Creates a new instance of ServerInoperantException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected ServerInoperantException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
