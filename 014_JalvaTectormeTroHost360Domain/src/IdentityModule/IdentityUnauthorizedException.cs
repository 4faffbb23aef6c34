using System;

namespace JalvaTec.tormeTro.Host._360.Domain.IdentityModule
{
    /// <summary>
    /// The server refused the host's token (HTTP 401) or the host is not registered; the caller
    /// renews the token and tries again.
    /// </summary>
    public class IdentityUnauthorizedException : Exception
    {
        public IdentityUnauthorizedException()
        {
        }

        public IdentityUnauthorizedException(string message) : base(message)
        {
        }

        public IdentityUnauthorizedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
