/*
 * Keeps a log of sync runs in the ambient Host360Context, where the run with the highest
 * SyncExecutionInfoID counts as the latest. Saves choose between insert and update from that ID,
 * and DeleteAll clears the table with direct SQL.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System.Data.Entity;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF
{
    public class _360SyncExecutionsInfoRepository : I360SyncExecutionsInfoRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        private Host360Context DBContext
        {
            get
            {
                return _ambientDbContextLocator.Get<Host360Context>();
            }
        }

        public _360SyncExecutionsInfoRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        public _360SyncExecutionInfo GetLastSyncExecutionInfo()
        {
            // The highest ID stands for the latest run; the result is null when the table is
            // empty.
            return DBContext._360SyncExecutionsInfo.OrderByDescending(s => s.SyncExecutionInfoID).FirstOrDefault();
        }

        public _360SyncExecutionInfo GetLastSuccessfulSyncExecutionInfo()
        {
            // Same ordering as above, but only runs with Success status are considered.
            return DBContext._360SyncExecutionsInfo.Where(s => s.Status == _360SyncStatus.Success).OrderByDescending(s => s.SyncExecutionInfoID).FirstOrDefault();
        }

        public void SaveSyncExecutionInfo(_360SyncExecutionInfo syncExecutionInfo)
        {
            // An ID of 0 marks a run not yet stored, so it is added; any other ID is attached as
            // Modified, so every column is written on the next save.
            if (syncExecutionInfo.SyncExecutionInfoID == 0)
            {
                DBContext._360SyncExecutionsInfo.Add(syncExecutionInfo);
            }
            else
            {
                DBContext.Entry(syncExecutionInfo).State = EntityState.Modified;
            }
        }

        public void DeleteAll()
        {
            DBContext.Database.ExecuteSqlCommand("DELETE FROM SyncExecutionInfo");
        }
    }
}
