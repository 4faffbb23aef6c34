namespace JalvaTec.tormeTro.Host.MPS.Domain.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when the MPS server's API version does not offer the requested operation.
    /// </summary>
    public class MpsServerOperationNotSupportedException : Exception
    {
        public MpsServerOperationNotSupportedException(string message) : base(message)
        {
        }
    }
}
