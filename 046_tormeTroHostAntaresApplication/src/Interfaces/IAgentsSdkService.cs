/*
 * Lets the manager decide whether to start the SDK and fetch the keys it needs.
 */
using tormeTro.Host.Antares.Domain.Agents;

namespace tormeTro.Host.Antares.Application.Interfaces
{
    public interface IAgentsSdkService
    {
        bool AgentKeysHasBeenUpdated { get; }
        bool ShouldStartSdk();
        AgentsConfiguration GetUpdatedKeys();
    }
}
