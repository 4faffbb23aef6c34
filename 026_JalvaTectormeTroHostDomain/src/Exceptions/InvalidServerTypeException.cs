/*
 * Exception for an invalid server type; every constructor only forwards its arguments to
 * System.Exception, adding no state of its own.
 */
namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exceptions if thrown when the informed server type is invalid
    /// </summary>
    public class InvalidServerTypeException : Exception
    {
        public InvalidServerTypeException() : base()
        {
        }

        public InvalidServerTypeException(string message) : base(message)
        {
        }

        public InvalidServerTypeException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds base Exception state from serialization data; there are no extra fields to
        /// restore.
        /// </summary>
        protected InvalidServerTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
