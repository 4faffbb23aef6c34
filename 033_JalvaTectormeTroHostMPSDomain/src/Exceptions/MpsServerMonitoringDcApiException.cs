namespace JalvaTec.tormeTro.Host.MPS.Domain.Exceptions
{
    using System;

    /// <summary>
    /// Thrown by the DataCenter API clients for any failed call (network, HTTP status or JSON); the original error is the inner exception.
    /// </summary>
    public class MpsServerMonitoringDcApiException : Exception
    {
        public MpsServerMonitoringDcApiException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
