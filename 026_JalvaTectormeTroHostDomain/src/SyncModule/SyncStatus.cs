/*
 * Sync execution states: after Pending (0), each value is a distinct power of two, from Processing
 * (1) up to FinishedWithWarnings (128).
 */
namespace JalvaTec.tormeTro.Host.Domain.SyncModule
{
    public enum SyncStatus
    {
        Pending = 0,
        Processing = 1,
        FilesWritten = 2,
        FilesSentToDataCenter = 4,
        FinishedSuccessfully = 8,
        Failed = 16,
        Canceled = 32,
        ServerUnavailable = 64,
        FinishedWithWarnings = 128
    }
}
