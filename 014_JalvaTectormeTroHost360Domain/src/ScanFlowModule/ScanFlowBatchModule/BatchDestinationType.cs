/*
 * Where a batch goes; no member has the value 0, so default(BatchDestinationType) names none of
 * them.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public enum BatchDestinationType
    {
        DefaultFolder = 1,
        UserFolder = 2,
        Ftp = 3,
        Email = 4,
        Api = 5,
        SharePoint = 6
    }
}
