using System;

namespace JalvaTec.tormeTro.Host._360.Domain.Exceptions
{
    /// <summary>
    /// Raised by a sync step when the server data cannot be applied locally; the sync manager
    /// records the run as aborted rather than failed.
    /// </summary>
    public class SynchronizationException : Exception
    {
        public SynchronizationException()
        {
        }

        public SynchronizationException(string message) : base(message)
        {
        }

        public SynchronizationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
