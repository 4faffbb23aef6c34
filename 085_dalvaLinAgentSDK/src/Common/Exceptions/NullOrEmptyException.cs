using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// A required value is null or empty; the message names the property.
    /// </summary>
    public class NullOrEmptyException : BusinessException
    {
        public NullOrEmptyException(string message = "The value cannot be null or empty.")
            : base(ErrorCodes.NullOrEmpty, message)
        {
        }
    }
}
