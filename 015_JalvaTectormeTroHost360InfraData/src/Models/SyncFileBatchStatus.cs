/*
 * Lists the states of a sync file batch, and each nonzero value takes its own bit.
 */
namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models
{
    public enum SyncFileBatchStatus
    {
        Created = 0,
        FilesReceived = 1,
        FilesProcessed = 2,
        Processing = 4,
        Canceled = 8,
        Failed = 16
    }
}
