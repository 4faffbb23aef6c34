/*
 * Local batch status; FilesWritten is 0 and each other member is a distinct power of two.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public enum SyncFileBatchStatus
    {
        FilesWritten = 0,
        FilesSent = 1,
        FilesProcessed = 2,
        Committed = 4,
        ServerFailure = 8,
        LocalFailure = 16,
        Canceled = 32,
        CancelPending = 64
    }
}
