/*
 * Storage contract for scan flow files: add or update one, delete all, find one by int ID or all
 * of a batch by Guid, and read committed or OCR-waiting files grouped by batch Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public interface IScanFlowFilesRepository
    {
        void Add(ScanFlowFile scanFlowFileToAdd);
        void Update(ScanFlowFile scanFlowFileToUpdate);
        void DeleteAll();
        IEnumerable<ScanFlowFile> RetrieveAllByBatchId(Guid batchID);
        IEnumerable<IGrouping<Guid, ScanFlowFile>> RetrieveCommittedFilesOnFolderBatches();
        IEnumerable<IGrouping<Guid, ScanFlowFile>> RetrieveCommittedFilesByBatchDestinationType(BatchDestinationType batchDestinationType);
        IEnumerable<IGrouping<Guid, ScanFlowFile>> RetrieveWaitingOcrByBatchDestinationType();
        ScanFlowFile Retrieve(Int32 scanFlowFileID);
    }
}
