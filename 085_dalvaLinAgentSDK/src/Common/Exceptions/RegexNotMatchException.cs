using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// A value that does not match the format its option requires.
    /// </summary>
    public class RegexNotMatchException : BusinessException
    {
        public RegexNotMatchException(string message = "The value does not match the expected format.")
            : base(ErrorCodes.RegexNotMatch, message)
        {
        }
    }
}
