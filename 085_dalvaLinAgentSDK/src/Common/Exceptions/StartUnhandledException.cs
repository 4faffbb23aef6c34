using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// Failure to start the agent's service.
    /// </summary>
    public class StartUnhandledException : BusinessException
    {
        public StartUnhandledException(string message = "The service could not be started.")
            : base(ErrorCodes.StartUnhandled, message)
        {
        }
    }
}
