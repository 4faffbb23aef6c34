/*
 * Reads and saves the ServerSettings that are held locally.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public interface IServerSettingsService
    {
        ServerSettings RetrieveServerSettings();
        void SaveServerSettings(ServerSettings serverSettings);
    }
}
