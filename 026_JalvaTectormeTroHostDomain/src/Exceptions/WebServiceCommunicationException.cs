namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;

    /// <summary>
    /// This exception is thrown when the server cannot communicate with a web service
    /// </summary>
    public class WebServiceCommunicationException : Exception
    {
        public WebServiceCommunicationException() : base()
        {
        }

        public WebServiceCommunicationException(string message) : base(message)
        {
        }

        /// <summary>
        /// Pass the transport or protocol error here so it stays reachable through InnerException
        /// after wrapping.
        /// </summary>
        public WebServiceCommunicationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
