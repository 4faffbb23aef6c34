/*
 * An exception type adding no state; each of its three constructors passes any message and inner
 * exception unchanged to the base Exception.
 */
using System;

namespace JalvaTec.tormeTro.Host.Antares.Domain.Exceptions
{
    public class AntaresApiException : Exception
    {
        public AntaresApiException()
            : base()
        {
        }

        public AntaresApiException(string message)
            : base(message)
        {
        }

        public AntaresApiException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
