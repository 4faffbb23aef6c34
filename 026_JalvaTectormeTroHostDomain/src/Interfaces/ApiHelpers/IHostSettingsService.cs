/*
 * Contract to save the host settings and to test communication using them.
 */
namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface IHostSettingsService
    {
        void SaveHostSettings();
        void TestHostSettingsCommunication();
    }
}
