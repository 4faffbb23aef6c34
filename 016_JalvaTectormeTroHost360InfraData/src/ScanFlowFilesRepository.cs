/*
 * Stores and queries scan flow file records through the Entity Framework context that the ambient
 * locator supplies. Add and Update only stage changes, which reach the database when the caller
 * saves that context, while DeleteAll runs SQL at once. The retrieval methods filter files by
 * their batch's status and destination and group them per batch.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class ScanFlowFilesRepository : IScanFlowFilesRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        /// <summary>
        /// Resolved on every access rather than held, so each call uses the context that is ambient
        /// at that moment.
        /// </summary>
        private Host360Context DBContext
        {
            get { return _ambientDbContextLocator.Get<Host360Context>(); }
        }

        public ScanFlowFilesRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            _ambientDbContextLocator = ambientDbContextLocator;
        }

        public void Add(ScanFlowFile scanFlowFileToAdd)
        {
            DBContext.ScanFlowFiles.Add(scanFlowFileToAdd);
        }

        public void Update(ScanFlowFile scanFlowFileToUpdate)
        {
            // Marks the whole entity modified, attaching it if detached, so saving writes every
            // column rather than only the changed ones.
            DBContext.Entry(scanFlowFileToUpdate).State = EntityState.Modified;
        }

        public void DeleteAll()
        {
            // Executes immediately and bypasses change tracking, so entities already loaded in the
            // context are not marked deleted.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM ScanFlowFiles");
        }

        public IEnumerable<ScanFlowFile> RetrieveAllByBatchId(Guid batchID)
        {
            // Returns an unexecuted query that runs only when enumerated, so the caller must
            // enumerate it while the ambient context is still available.
            return DBContext.ScanFlowFiles.Where(sff => sff.ScanFlowBatchID.Equals(batchID));
        }

        public IEnumerable<IGrouping<Guid, ScanFlowFile>> RetrieveCommittedFilesOnFolderBatches()
        {
            // The Includes load each file's batch and scan flow with it, and AsEnumerable moves
            // GroupBy into memory, giving one group per batch whose status is FilesCommitted and
            // whose destination is either folder type.
            return DBContext.ScanFlowFiles.Include(sff => sff.ScanFlowBatch).Include(sff => sff.ScanFlowBatch.ScanFlow).Where(sff => sff.ScanFlowBatch.Status == ScanFlowBatchStatus.FilesCommitted && 
                                                                                                                                (sff.ScanFlowBatch.DestinationType == BatchDestinationType.DefaultFolder || 
                                                                                                                                sff.ScanFlowBatch.DestinationType == BatchDestinationType.UserFolder)).AsEnumerable().GroupBy(sff => sff.ScanFlowBatch.ScanFlowBatchID);
        }

        public IEnumerable<IGrouping<Guid, ScanFlowFile>> RetrieveCommittedFilesByBatchDestinationType(BatchDestinationType batchDestinationType)
        {
            // Same shape as the folder query, but matches only the one destination type the caller
            // passes.
            return DBContext.ScanFlowFiles.Include(sff => sff.ScanFlowBatch).Include(sff => sff.ScanFlowBatch.ScanFlow).Where(sff => sff.ScanFlowBatch.Status == ScanFlowBatchStatus.FilesCommitted &&
                                                                                                                                sff.ScanFlowBatch.DestinationType == batchDestinationType).AsEnumerable().GroupBy(sff => sff.ScanFlowBatch.ScanFlowBatchID);
        }

        public IEnumerable<IGrouping<Guid, ScanFlowFile>> RetrieveWaitingOcrByBatchDestinationType()
        {
            // Groups by batch every file whose batch awaits OCR, whatever its destination.
            return DBContext.ScanFlowFiles.Include(sff => sff.ScanFlowBatch).Include(sff => sff.ScanFlowBatch.ScanFlow).Where(sff => sff.ScanFlowBatch.Status == ScanFlowBatchStatus.FilesWaitingOCR).AsEnumerable().GroupBy(sff => sff.ScanFlowBatch.ScanFlowBatchID);
        }

        public ScanFlowFile Retrieve(int scanFlowFileID)
        {
            // Yields null when no file has the given ID.
            return DBContext.ScanFlowFiles.DefaultIfEmpty(null).FirstOrDefault(sff => sff.ScanFlowFileID == scanFlowFileID);
        }
    }
}
