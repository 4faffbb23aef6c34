using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// An address that cannot be read as an absolute URI.
    /// </summary>
    public class UriInvalidFormatException : BusinessException
    {
        public UriInvalidFormatException(string message = "The value is not a valid absolute URI.")
            : base(ErrorCodes.UriInvalidFormat, message)
        {
        }
    }
}
