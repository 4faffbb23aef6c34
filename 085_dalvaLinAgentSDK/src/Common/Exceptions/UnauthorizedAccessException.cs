using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// The work folder cannot be created or written by this process.
    /// </summary>
    public class UnauthorizedAccessException : BusinessException
    {
        public UnauthorizedAccessException(string message = "The work folder cannot be written.")
            : base(ErrorCodes.UnauthorizedAccess, message)
        {
        }
    }
}
