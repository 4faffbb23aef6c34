/*
 * A contract for looking up an AgentsConfiguration from an enterprise key string.
 */
using tormeTro.Host.Antares.Domain.Agents;

namespace tormeTro.Host.Antares.Domain.Interfaces
{
    public interface IAgentsApiService
    {
        AgentsConfiguration GetKeys(string enterpriseKey);
    }
}
