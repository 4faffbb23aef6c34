using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// The server marked this agent as removed; its activities are suspended.
    /// </summary>
    public class AgentRemovedException : BusinessException
    {
        public AgentRemovedException(string message = "This agent is marked as removed.")
            : base(ErrorCodes.AgentRemoved, message)
        {
        }
    }
}
