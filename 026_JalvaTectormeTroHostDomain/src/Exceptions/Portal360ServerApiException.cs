using System;

namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    /// <summary>
    /// Represents an exception with <see cref="Portal360ServerApiExceptionType"/>.
    /// </summary>
    public class Portal360ServerApiException : Exception
    {
        /// <summary>
        /// Portal 360 exception type.
        /// </summary>
        public Portal360ServerApiExceptionType Type { get; set; }

        /// <summary>
        /// Instantiate a new Portal360ServerApiException.
        /// </summary>
        public Portal360ServerApiException() : base()
        {
            // Constructors that take a message or no arguments set Unknown, so only the type
            // constructor gives a specific Type.
            Type = Portal360ServerApiExceptionType.Unknown;
        }

        /// <summary>
        /// Instantiate a new Portal360ServerApiException.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public Portal360ServerApiException(string message) : base(message)
        {
            Type = Portal360ServerApiExceptionType.Unknown;
        }

        /// <summary>
        /// Instantiate a new Portal360ServerApiException.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public Portal360ServerApiException(string message, Exception innerException) : base(message, innerException)
        {
            Type = Portal360ServerApiExceptionType.Unknown;
        }

        /// <summary>
        /// Instantiate a new Portal360ServerApiException.
        /// </summary>
        /// <param name="portal360ServerApiExceptionType">Portal 360 exception type.</param>
        public Portal360ServerApiException(Portal360ServerApiExceptionType portal360ServerApiExceptionType) : base(GetCustomMessage(portal360ServerApiExceptionType))
        {
            // The message comes from GetCustomMessage(type), so code that handles this exception
            // should switch on Type rather than compare message text.
            Type = portal360ServerApiExceptionType;
        }

        /// <summary>
        /// Gets a custom exception message.
        /// </summary>
        /// <param name="type">Portal 360 type.</param>
        /// <returns>Exception custom message.</returns>
        private static string GetCustomMessage(Portal360ServerApiExceptionType type)
        {
            // Each known type is mapped to fixed English text. Types not listed, including
            // Unknown, give an empty string, so a new type needs a case here to get a message.
            switch(type)
            {
                case Portal360ServerApiExceptionType.DatabaseUnderMaintenance:
                    return "360 server database is under maintenance.";
                case Portal360ServerApiExceptionType.InvalidSyncFileBatchID:
                    return "360 server does not have informed sync file batch ID.";
                case Portal360ServerApiExceptionType.QuotaObjectTypeHasChanged:
                    return "Quota object type has changed on 360 server.";
                case Portal360ServerApiExceptionType.QuotasDisabled:
                    return "Quotas are disabled on 360 server.";
                case Portal360ServerApiExceptionType.InvalidSyncDateTime:
                    return "Invalid sync date time informed by 360 server.";
                default:
                    return string.Empty;
            }
        }
    }
}
