namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when is informed a server that has no process running
    /// </summary>
    public class ServiceNotRunningException : Exception
    {

        /// <summary>
        /// Creates a new instance of ServiceNotRunningException
        /// </summary>
        public ServiceNotRunningException() { }

        /// <summary>
        /// Creates a new instance of ServiceNotRunningException
        /// </summary>
        /// <param name="message">Exception message</param>
        public ServiceNotRunningException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of ServiceNotRunningException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="inner">Inner exception</param>
        public ServiceNotRunningException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Creates a new instance of ServiceNotRunningException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected ServiceNotRunningException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}
