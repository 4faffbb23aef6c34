namespace JalvaTec.tormeTro.Host.Domain.Exceptions.Errors
{
    /// <summary>
    /// Represents an error of Host.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Error code.
        /// </summary>
        public ErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets an error with <see cref="ErrorCode"/> and message.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        /// <param name="message">Message.</param>
        /// <returns>Error.</returns>
        public static Error GetError(ErrorCode errorCode, string message)
        {
            // This is a plain factory: it does not check the code against the message, and a null
            // message is stored as is.
            return new Error { ErrorCode = errorCode, Message = message };
        }
    }
}
