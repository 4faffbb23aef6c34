namespace JalvaTec.tormeTro.Host.MPS.Domain.Exceptions
{
    using System;

    /// <summary>
    /// Thrown when checking the host's status at the MPS server, or switching its services to match, fails.
    /// </summary>
    public class MPSHostFailedToValidateServiceStatusException : Exception
    {
        public MPSHostFailedToValidateServiceStatusException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
