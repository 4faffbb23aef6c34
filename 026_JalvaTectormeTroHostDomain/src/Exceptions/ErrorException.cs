using FluentValidation.Results;
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using System;

namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    /// <summary>
    /// Represents an exception with <see cref="ErrorCode"/>.
    /// </summary>
    public class ErrorException : Exception
    {
        /// <summary>
        /// Error.
        /// </summary>
        public Error Error { get; set; }

        /// <summary>
        /// Instantiate a new ErrorException.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        /// <param name="errorCode">Error code.</param>
        public ErrorException(string message, Exception innerException, ErrorCode errorCode) : base(message, innerException)
        {
            // Error keeps the same message as Exception.Message, so both report the same text.
            Error = Error.GetError(errorCode, message);
        }

        /// <summary>
        /// Instantiate a new ErrorException.
        /// </summary>
        /// <param name="message">Exception message.</param> 
        /// <param name="errorCode">Error code.</param>
        public ErrorException(string message, ErrorCode errorCode) : base(message)
        {
            Error = Error.GetError(errorCode, message);
        }

        /// <summary>
        /// Instantiate a new ErrorException.
        /// </summary>
        /// <param name="validationResult">Validation result.</param> 
        /// <param name="errorCode">Error code.</param>
        public ErrorException(ValidationResult validationResult, ErrorCode errorCode) : base("ValidationException")
        {
            // The exception message is always the fixed text "ValidationException"; the validation
            // failures are found only in Error.Message, taken from validationResult.ToString().
            Error = Error.GetError(errorCode, validationResult.ToString());
        }
    }
}
