/*
 * Batch statuses numbered 0 to 6, with New as the zero default value.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public enum ScanFlowBatchStatusModel
    {
        New = 0,
        FilesPendent = 1,
        FilesCommitted = 2,
        Sending = 3,
        Canceled = 4,
        Finished = 5,
        Failure = 6
    }
}
