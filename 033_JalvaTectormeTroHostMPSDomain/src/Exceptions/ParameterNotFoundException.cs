namespace JalvaTec.tormeTro.Host.MPS.Domain.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when a parameter name has no equivalent on the other side, or a parameter the sync needs was not received.
    /// </summary>
    public class ParameterNotFoundException : Exception
    {
        public ParameterNotFoundException(string message) : base(message)
        {
        }
    }
}
