namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;


    /// <summary>
    /// This exception is thrown when the host can't send an document due some problem with
    /// its atachments
    /// </summary>
    public class AttachmentSendingException : Exception
    {
        public AttachmentSendingException() : base()
        {
        }

        public AttachmentSendingException(string message) : base(message)
        {
        }

        /// <summary>
        /// Pass the underlying attachment error here so its details and stack trace stay reachable
        /// through InnerException.
        /// </summary>
        public AttachmentSendingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
