using System;

namespace JalvaTec.tormeTro.Host._360.Domain.IdentityModule
{
    /// <summary>
    /// A failed call to the identity service (register, token, versions).
    /// </summary>
    public class IdentityException : Exception
    {
        public IdentityException()
        {
        }

        public IdentityException(string message) : base(message)
        {
        }

        public IdentityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
