using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// A number outside the range the option allows.
    /// </summary>
    public class OutOfRangeException : BusinessException
    {
        public OutOfRangeException(string message = "The value is out of the allowed range.")
            : base(ErrorCodes.OutOfRange, message)
        {
        }
    }
}
