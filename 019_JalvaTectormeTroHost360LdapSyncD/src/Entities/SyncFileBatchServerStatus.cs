/*
 * Batch status as returned by the server; the values are explicit, with Failed set to 4.
 */
namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public enum SyncFileBatchServerStatus
    {
        Pending = 0,
        FilesProcessed = 1,
        Canceled = 2,
        Failed = 4
    }
}
