/*
 * Datacenter regions, numbered from GLOBAL (0) through US and EU to BR2 (3).
 */
namespace JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule
{
    public enum DatacenterRegion
    {
        GLOBAL = 0,
        US = 1,
        EU = 2,
        BR2 = 3
    }
}
