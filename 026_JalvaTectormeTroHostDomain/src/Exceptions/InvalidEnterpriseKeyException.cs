namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;

    /// <summary>
    /// This exceptions if thrown when the server needs to connect to a enterprise
    /// but dont know the enterprise key.
    /// </summary>
    public class InvalidEnterpriseKeyException : Exception
    {
        public InvalidEnterpriseKeyException() : base()
        {
        }

        public InvalidEnterpriseKeyException(string message) : base(message)
        {
        }

        /// <summary>
        /// Use this overload when looking up the key itself fails, so the cause is kept as
        /// InnerException.
        /// </summary>
        public InvalidEnterpriseKeyException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
