namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception is thrown when the database was not configured on the server.
    /// </summary>
    public class DatabaseNotConfiguredException : Exception
    {
        /// <summary>
        /// Creates a new instance of DatabaseNotConfiguredException
        /// </summary>
        public DatabaseNotConfiguredException() { }

        /// <summary>
        /// Creates a new instance of DatabaseNotConfiguredException
        /// </summary>
        /// <param name="message">Exception message</param>
        public DatabaseNotConfiguredException(string message) : base(message) { }

        /// <summary>
        /// Creates a new instance of DatabaseNotConfiguredException
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="innerException">Inner exception</param>
        public DatabaseNotConfiguredException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Creates a new instance of DatabaseNotConfiguredException
        /// </summary>
        /// <param name="info">Serialization info object</param>
        /// <param name="context">Streaming context</param>
        protected DatabaseNotConfiguredException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
