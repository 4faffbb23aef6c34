using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// The server refused to register the agent.
    /// </summary>
    public class AgentAuthenticationException : BusinessException
    {
        public AgentAuthenticationException(string message = "Agent authentication failed.")
            : base(ErrorCodes.AgentAuthentication, message)
        {
        }
    }
}
