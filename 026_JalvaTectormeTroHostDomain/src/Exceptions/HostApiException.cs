using System;
using System.Runtime.Serialization;

namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    /// <summary>
    /// Represents an exception with <see cref="HostApiExceptionType"/>.
    /// </summary>
    public class HostApiException : Exception
    {
        /// <summary>
        /// Host API exception type.
        /// </summary>
        public HostApiExceptionType Type { get; set; }

        /// <summary>
        /// Instantiate a new HostApiException.
        /// </summary>
        public HostApiException() : base()
        {
            // Every constructor that has no type argument sets Unknown, so Type is always set
            // after construction.
            Type = HostApiExceptionType.Unknown;
        }

        /// <summary>
        /// Instantiate a new HostApiException.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public HostApiException(string message) : base(message)
        {
            Type = HostApiExceptionType.Unknown;
        }

        /// <summary>
        /// Instantiate a new HostApiException.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public HostApiException(string message, Exception innerException) : base(message, innerException)
        {
            Type = HostApiExceptionType.Unknown;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context</param>
        protected HostApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Only the base state is restored from the serialized data; Type is reset to Unknown,
            // not read back.
            Type = HostApiExceptionType.Unknown;
        }

        /// <summary>
        /// Instantiate a new HostApiException.
        /// </summary>
        /// <param name="type">Host API exception type.</param>
        public HostApiException(HostApiExceptionType type) : base(GetCustomMessage(type))
        {
            // The message is built from the type before the body runs, because it has to be passed
            // to the base constructor.
            Type = type;
        }

        /// <summary>
        /// Gets a custom exception message.
        /// </summary>
        /// <param name="type">Host API exception type.</param>
        /// <returns>Exception custom message.</returns>
        private static string GetCustomMessage(HostApiExceptionType type)
        {
            // HostApiNotFound is the only type that gets a message; any other type produces an
            // exception whose message is empty.
            if(type == HostApiExceptionType.HostApiNotFound)
            {
                return "Host Api service is not available.";
            }

            return string.Empty;
        }
    }
}
