/*
 * Scan destinations; None is 0, the default of an unassigned value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule
{
    public enum DestinationType
    {
        None = 0,
        DefaultFolder = 1,
        UserFolder = 2,
        Ftp = 3,
        Email = 4,
        SharePoint =5,
    }
}
