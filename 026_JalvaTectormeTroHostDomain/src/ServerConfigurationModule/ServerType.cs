/*
 * Server deployment kinds numbered from 1, so the default value 0 matches no member.
 */
namespace JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule
{
    public enum ServerType
    {
        Local = 1,
        Cloud = 2,
        Hybrid = 3,
    }
}
