using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// A method that needs Setup was called before it.
    /// </summary>
    public class SetupNotCalledException : BusinessException
    {
        public SetupNotCalledException(string message = "Setup must be called before this method.")
            : base(ErrorCodes.SetupNotCalled, message)
        {
        }
    }
}
