using System;

namespace dalvaLin.Agent.SDK.Modules.Agent;

/// <summary>
/// Used to store the info of Auth at file
/// </summary>
internal class SDKAgentAuthSettings
{
    public string AgentToken { get; set; }
    public Guid? ModuleId { get; set; }
}
