using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// A path the SDK will build is longer than the platform allows.
    /// </summary>
    public class PathTooLongException : BusinessException
    {
        public PathTooLongException(string message = "The path is too long.")
            : base(ErrorCodes.PathTooLong, message)
        {
        }
    }
}
