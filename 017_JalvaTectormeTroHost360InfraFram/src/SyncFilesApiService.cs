/*
 * Wraps SyncFilesApi so the sync domain can drive a server-side file batch through plain
 * parameters: each public method packs its arguments into a command object, or passes a batch id,
 * and forwards it in one call. StartSyncFileBatchOnServer returns the BatchID the server assigns,
 * and that Guid is what SendFile, FinishSyncFileBatchOnServer, GetSyncFileBatchStatus and
 * CancelSyncFileBatch take to address the same batch. Status queries translate the server's batch
 * status into the domain's coarser SyncFileBatchServerStatus.
 */
using System;

using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;

using SyncFileBatchServerStatus = JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities.SyncFileBatchServerStatus;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class SyncFilesApiService : LdapSync.Domain.Interfaces.ApiHelpers.ISyncFilesApiService
    {
        private readonly SyncFilesApi _syncFilesApi;

        public SyncFilesApiService(SyncFilesApi syncFilesApi)
        {
            _syncFilesApi = syncFilesApi;
        }

        /// <summary>
        /// filesCount goes to the server as declared; nothing here checks it against the number of
        /// SendFile calls that follow.
        /// </summary>
        public Guid StartSyncFileBatchOnServer(string strongName,string enterpriseKey, int filesCount)
        {
            var command = new StartSyncFileBatchCommand
                          {
                              EnterpriseKey = enterpriseKey,
                              HostStrongName = strongName,
                              FilesCount = filesCount
                          };

            var model = _syncFilesApi.StartBatch(command);

            return model.BatchID;
        }

        /// <summary>
        /// Created, FilesReceived and Canceled are reported as Pending, so a caller cannot tell a
        /// cancelled batch from one that has not begun. An unknown status throws.
        /// </summary>
        private static SyncFileBatchServerStatus ParseSyncBatchStatus(SyncFileBatchStatus status)
        {
            switch (status)
            {
                case SyncFileBatchStatus.Created:
                case SyncFileBatchStatus.FilesReceived:
                case SyncFileBatchStatus.Canceled:
                    return SyncFileBatchServerStatus.Pending;
                // Processing also maps to Pending, so FilesProcessed and Failed are the only
                // distinct results a caller can see.
                case SyncFileBatchStatus.Processing:
                    return SyncFileBatchServerStatus.Pending;
                case SyncFileBatchStatus.FilesProcessed:
                    return SyncFileBatchServerStatus.FilesProcessed;
                case SyncFileBatchStatus.Failed:
                    return SyncFileBatchServerStatus.Failed;
                default:
                    throw new ArgumentException("Invalid enum value for SyncFileBatchStatusModel: " + status.ToString());
            }
        }

        /// <summary>
        /// The whole file goes out as one byte array in a single command, so the complete content
        /// must already be in memory.
        /// </summary>
        public void SendFile(Guid serverBatchID, string enterpriseKey, byte[] fileStream, string fileName)
        {
            var command = new SendSyncFileCommand
                          {
                              BatchID = serverBatchID,
                              EnterpriseKey = enterpriseKey,
                              FileName = fileName,
                              File = fileStream
                          };

            _syncFilesApi.SendFile(command);
        }

        /// <summary>
        /// Finishing, like cancelling, sends only the batch id and the enterprise key, and gives
        /// the caller nothing back.
        /// </summary>
        public void FinishSyncFileBatchOnServer(Guid serverBatchID, string enterpriseKey)
        {
            var command = new FinishSyncFileBatchCommand
                          {
                              BatchID = serverBatchID, EnterpriseKey = enterpriseKey
                          };

            _syncFilesApi.FinishBatch(command);
        }

        /// <summary>
        /// The status lookup needs only the batch id, with no enterprise key; an unknown server
        /// status surfaces as ArgumentException from the parser.
        /// </summary>
        public SyncFileBatchServerStatus GetSyncFileBatchStatus(Guid serverBatchID)
        {
            var response = _syncFilesApi.RetrieveBatchStatus(serverBatchID);

            return ParseSyncBatchStatus(response.Status);
        }

        public void CancelSyncFileBatch(Guid batchServerID, string enterpriseKey)
        {
            var command = new CancelSyncFileBatchCommand
                          {
                              BatchID = batchServerID, EnterpriseKey = enterpriseKey
                          };

            _syncFilesApi.CancelBatch(command);
        }
    }
}
