namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;

    /// <summary>
    /// This exception is thrown when the client needs to register a user but the information isn't from the
    /// user's domain
    /// </summary>
    public class InvalidUserDomainException : Exception
    {
        public InvalidUserDomainException() : base()
        {
        }

        public InvalidUserDomainException(string message) : base(message)
        {
        }

        /// <summary>
        /// Use this overload when the domain check fails because of another error, so that error is
        /// kept as InnerException.
        /// </summary>
        public InvalidUserDomainException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
