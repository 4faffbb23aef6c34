/*
 * Destination kinds as single values 1 to 5, not combinable bit flags.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Commands.Enums
{
    public enum DestinationType
    {
        DefaultFolder = 1,
        UserFolder = 2,
        Ftp = 3,
        Email = 4,
        Api = 5
    }
}
