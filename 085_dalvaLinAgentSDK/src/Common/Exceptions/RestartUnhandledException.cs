using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// Result of an attempt to restart the agent's service; the message holds what the command reported.
    /// </summary>
    public class RestartUnhandledException : BusinessException
    {
        public RestartUnhandledException(string message = "The service could not be restarted.")
            : base(ErrorCodes.RestartUnhandled, message)
        {
        }
    }
}
