/*
 * Contract for reading the stored server settings and the configured server type.
 */
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;

namespace JalvaTec.tormeTro.Host.Application.Interfaces
{
    public interface IServerConfigurationService
    {
        ServerSettings GetServerSettings();
        ServerType GetServerType();
    }
}
