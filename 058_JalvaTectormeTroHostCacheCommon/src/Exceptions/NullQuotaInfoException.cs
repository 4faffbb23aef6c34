/*
 * Exception for missing quota information, always reporting error id 1104001 with an optional
 * description.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Common.Exceptions
{
    public class NullQuotaInfoException : Exception
    {
        const int ERROR_ID = 1104001;

        public string ErrorDescription { get; set; }

        /// <summary>
        /// Constant and read-only, unlike ErrorDescription, which callers may overwrite after
        /// construction.
        /// </summary>
        public int ErrorId
        {
            get
            {
                return ERROR_ID;
            }
        }

        public NullQuotaInfoException() : base() { }
        public NullQuotaInfoException(string message) : base() { ErrorDescription = message; }
        public NullQuotaInfoException(string message, Exception innerException) : base(message, innerException) { ErrorDescription = message; }
    }
}
