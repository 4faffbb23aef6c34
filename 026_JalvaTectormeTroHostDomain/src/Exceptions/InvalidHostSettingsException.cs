namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;

    /// <summary>
    /// This exception is thrown when the host can't be updated due to the invalid information
    /// </summary>
    public class InvalidHostSettingsException : Exception
    {
        public InvalidHostSettingsException() : base()
        {
        }

        public InvalidHostSettingsException(string message) : base(message)
        {
        }

        /// <summary>
        /// Use this overload when wrapping a lower-level failure, so the original error stays
        /// available as InnerException.
        /// </summary>
        public InvalidHostSettingsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
