using System;

namespace torrelio.SharedKernel.Exceptions
{
    /// <summary>
    /// Base of the failures a service returns inside a Result rather than throws. ErrorCode is the
    /// code of the derived failure, for example "503" for an unavailable service.
    /// </summary>
    public class BusinessException : Exception
    {
        public BusinessException(string errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        public BusinessException(string errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; }
    }
}
