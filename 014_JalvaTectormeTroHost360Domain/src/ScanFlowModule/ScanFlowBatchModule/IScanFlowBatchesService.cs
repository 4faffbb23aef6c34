/*
 * Scan batch operations: starting a batch returns a Guid, and cancel, commit, finish and file
 * listing each identify a batch by Guid; files are saved from an HttpFile, and batches are exposed
 * as IQueryable sources that callers can filter further.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host.Domain.HttpModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public interface IScanFlowBatchesService
    {
        void SaveFile(ScanFlowFile scanFlowFileToSave, HttpFile httpFile);
        void CancelScanFlowBatch(System.Guid guid);
        void CommitScanFlowBatchFiles(Guid guid, String destinationValue, String deviceSerial = "", String userEmail = "");
        /// <summary>
        /// Takes a ScanFlowDevice in place of the device serial string used by the overload above.
        /// </summary>
        void CommitScanFlowBatchFiles(ScanFlowDevice scanFlowDevice, Guid guid, String destinationValue, String userEmail = "");
        Guid StartScanFlowBatch(ScanFlowBatch scanFlowBatch);
        void UpdateScanFlowBatch(ScanFlowBatch scanFlowBatch);
        IQueryable<ScanFlowBatch> GetScanFlowBatches();
        IQueryable<ScanFlowBatch> GetApiScanFlowBatches();

        List<ScanFlowFile> GetScanFlowFilesByBatch(Guid batchId);
        void FinishScanFlowBatch(Guid batchId);
        ScanFlowFile GetScanFlowFile(int scanFlowFileID);
        /// <summary>
        /// Returns the contents of a ScanFlowFile as a MemoryStream.
        /// </summary>
        MemoryStream GetScanFlowFileStream(ScanFlowFile scanFlowFile);
    }
}
