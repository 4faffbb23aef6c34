namespace JalvaTec.tormeTro.Host.MPS.Domain.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when getting, validating, updating or removing the host key at the MPS server fails.
    /// </summary>
    public class MPSValidationException : Exception
    {
        public MPSValidationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
