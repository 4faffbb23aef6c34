/*
 * Record of one batch of sync files for a domain: local ID, server Guid, result file name, count,
 * last change time, status and failure text.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities
{
    public class SyncFileBatch
    {
        public int SyncFileBatchID { get; set; }
        public Guid BatchServerID { get; set; }
        public DateTime LastChangeDate { get; set; }
        public string SyncResultFileName { get; set; }
        public int TotalNsuCount { get; set; }
        public string DomainName { get; set; }
        public SyncFileBatchStatus Status { get; set; }
        public string FailureDescription { get; set; }
    }
}
