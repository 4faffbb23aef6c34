using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// An operation the type does not support.
    /// </summary>
    public class NotImplementedException : BusinessException
    {
        public NotImplementedException(string message = "The method was not implemented.")
            : base(ErrorCodes.NotImplemented, message)
        {
        }
    }
}
