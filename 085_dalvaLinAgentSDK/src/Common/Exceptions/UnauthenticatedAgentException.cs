using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// No agent token has been stored yet.
    /// </summary>
    public class UnauthenticatedAgentException : BusinessException
    {
        public UnauthenticatedAgentException(string message = "The agent has not been authenticated yet.")
            : base(ErrorCodes.UnauthenticatedAgent, message)
        {
        }
    }
}
