/*
 * Storage contract for scan flow batches: add or update one, bulk update, delete all, find one by
 * Guid, and read all batches, those by destination type and status, or those with the Sending
 * status.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public interface IScanFlowBatchesRepository
    {
        void Add(ScanFlowBatch scanFlowBatchToAdd);
        void Update(ScanFlowBatch scanFlowBatch);
        void UpdateBulk(IEnumerable<ScanFlowBatch> scanFlowBatchesToUpdate);
        void DeleteAll();
        ScanFlowBatch RetrieveByGuid(Guid guid);
        IEnumerable<ScanFlowBatch> RetrieveAll();
        IEnumerable<ScanFlowBatch> RetrieveByDestinationTypeAndStatus(BatchDestinationType destinationType, ScanFlowBatchStatus status);
        IEnumerable<ScanFlowBatch> RetrieveWithSendingStatus();
    }
}
