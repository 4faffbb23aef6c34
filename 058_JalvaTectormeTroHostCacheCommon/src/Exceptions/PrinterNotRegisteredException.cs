/*
 * Exception for a printer that is not registered, always reporting error id 1103001 with an
 * optional description.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{
    public class PrinterNotRegisteredException : Exception
    {
        const int ERROR_ID = 1103001;

        public string ErrorDescription { get; set; }

        public int ErrorId
        {
            get
            {
                return ERROR_ID;
            }
        }

        public PrinterNotRegisteredException() : base() { }
        public PrinterNotRegisteredException(string message) : base() { ErrorDescription = message; }
        /// <summary>
        /// Here the message reaches both the base Exception and ErrorDescription, so Message and
        /// ErrorDescription match.
        /// </summary>
        public PrinterNotRegisteredException(string message, Exception innerException) : base(message, innerException) { ErrorDescription = message; }
    }
}
