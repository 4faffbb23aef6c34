/*
 * Exception for an invalid printer model, always reporting error id 1103002 plus an optional
 * description.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{
    public class InvalidPrinterModelException : Exception
    {
        const int ERROR_ID = 1103002;

        public string ErrorDescription { get; set; }

        public int ErrorId
        {
            get
            {
                return ERROR_ID;
            }
        }

        public InvalidPrinterModelException() : base() { }
        /// <summary>
        /// This overload passes nothing to the base, so Message keeps its default text while
        /// ErrorDescription holds the argument.
        /// </summary>
        public InvalidPrinterModelException(string message) : base() { ErrorDescription = message; }
        public InvalidPrinterModelException(string message, Exception innerException) : base(message, innerException) { ErrorDescription = message; }
    }
}
