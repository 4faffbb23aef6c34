/*
 * .NET target kinds for the agent, numbered 0 and 1.
 */
namespace dalvaLin.Agent.SDK.Modules.Agent.Models
{
    internal enum AgentDotNetVersionEnum
    {
        NetFull = 0,
        NetStandard20 = 1
    }
}
