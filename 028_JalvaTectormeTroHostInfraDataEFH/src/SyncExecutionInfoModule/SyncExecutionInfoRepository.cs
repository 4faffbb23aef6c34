/*
 * Repository for sync execution records on the ambient HostContext. Entity operations are tracked
 * and wait for the unit of work to save, whereas the two bulk deletes send SQL straight to the
 * database.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.SyncExecutionInfoModule
{
    public class SyncExecutionInfoRepository : ISyncExecutionInfoRepository
    {
        private readonly IAmbientDbContextLocator _ambientDbContextLocator;

        private HostContext DBContext
        {
            get
            {
                return this._ambientDbContextLocator.Get<HostContext>();
            }
        }

        public SyncExecutionInfoRepository(IAmbientDbContextLocator ambientDbContextLocator)
        {
            this._ambientDbContextLocator = ambientDbContextLocator;
        }

        public int Add(SyncExecutionInfo obj)
        {
            DBContext.SyncExecutionInfos.Add(obj);

            return obj.SyncExecutionInfoID;
        }

        public void Delete(SyncExecutionInfo obj)
        {
            DBContext.SyncExecutionInfos.Attach(obj);
            DBContext.SyncExecutionInfos.Remove(obj);
        }

        public void DeleteAll()
        {
            // This runs at once and bypasses the change tracker, so entities already loaded into
            // the context stay tracked as if they still existed.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM SyncExecutionsInfo");
        }

        public void DeleteAllFromDomain(string domainName)
        {
            // The {0} placeholder is sent as a SQL parameter. A null name becomes an empty string,
            // and = never matches NULL, so rows with a NULL DomainName are kept; a null argument
            // deletes only rows whose name is empty.
            DBContext.Database.ExecuteSqlCommand("DELETE FROM SyncExecutionsInfo WHERE DomainName = {0}", domainName ?? string.Empty);
        }

        public SyncExecutionInfo Retrieve(int id)
        {
            return DBContext.SyncExecutionInfos.Where(info => info.SyncExecutionInfoID == id).FirstOrDefault();
        }

        public List<SyncExecutionInfo> RetrieveAll(bool trackEntities = false)
        {
            // Unlike the settings repository, this method materializes the list, so the query runs
            // before returning.
            return (trackEntities ? DBContext.SyncExecutionInfos : DBContext.SyncExecutionInfos.AsNoTracking()).ToList<SyncExecutionInfo>();
        }

        public void Update(SyncExecutionInfo obj)
        {
            DBContext.Entry<SyncExecutionInfo>(obj).State = System.Data.Entity.EntityState.Modified;
        }
    }
}
