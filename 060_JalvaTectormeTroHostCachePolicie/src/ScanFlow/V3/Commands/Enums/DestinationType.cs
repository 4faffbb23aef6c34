/*
 * Destination kinds as single values 1 to 6, with SharePoint as 6; not bit flags.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Commands.Enums
{
    public enum DestinationType
    {
        DefaultFolder = 1,
        UserFolder = 2,
        Ftp = 3,
        Email = 4,
        Api = 5,
        SharePoint = 6
    }
}
