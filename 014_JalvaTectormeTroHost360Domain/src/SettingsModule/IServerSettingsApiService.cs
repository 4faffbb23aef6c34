/*
 * Fetches ServerSettings from the remote API, passing an identity token.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.SettingsModule
{
    public interface IServerSettingsApiService
    {
        ServerSettings GetServerSettings(string identityToken);
    }
}
