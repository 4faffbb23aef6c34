using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// Result of an attempt to stop the agent's service; the message holds what the command reported.
    /// </summary>
    public class StopUnhandledException : BusinessException
    {
        public StopUnhandledException(string message = "The service could not be stopped.")
            : base(ErrorCodes.StopUnhandled, message)
        {
        }
    }
}
