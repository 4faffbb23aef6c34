/*
 * Contract for server-side batches of sync files. Starting a batch with a file count returns the
 * Guid that the send, finish, status and cancel calls then take.
 */
using System;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers
{
    public interface ISyncFilesApiService
    {
        Guid StartSyncFileBatchOnServer(string strongName, string enterpriseKey, int filesCount);
        void SendFile(Guid serverBatchID, string enterpriseKey, byte[] fileContent, string fileName);
        void FinishSyncFileBatchOnServer(Guid serverBatchID, string enterpriseKey);
        SyncFileBatchServerStatus GetSyncFileBatchStatus(Guid serverBatchID);
        void CancelSyncFileBatch(Guid batchServerID, string enterpriseKey);
    }
}
