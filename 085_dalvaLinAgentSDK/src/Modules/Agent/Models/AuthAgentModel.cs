/*
 * Server reply to registration: the agent token and its module id.
 */
using System;

namespace dalvaLin.Agent.SDK.Modules.Agent.Models
{
    internal class AuthAgentModel
    {
        public string AgentToken { get; set; }
        public Guid ModuleId { get; set; }
    }
}
