/*
 * Reads and writes sync execution records through the host repositories, opening a new unit of
 * work for each call and disposing it before returning. UpdateSyncExecutionInfo works as an upsert
 * keyed by SyncExecutionInfoID, and SyncLdapDomain calls it to store the Processing status.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application
{
    public class SyncExecutionInfoService : ISyncExecutionInfoService
    {

        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;

        public SyncExecutionInfoService(IHostUnitOfWorkFactory hostUnitOfWorkFactory)
        {
            this._hostUnitOfWorkFactory = hostUnitOfWorkFactory;
        }

        public void ClearAllSyncExecutionInfos()
        {
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                unitOfWork.SyncExecutionsInfo.DeleteAll();
            }
        }

        public void ClearAllSyncExecutionInfosFromDomain(string domainName)
        {
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                unitOfWork.SyncExecutionsInfo.DeleteAllFromDomain(domainName);
            }
        }

        /// <summary>
        /// The returned record outlives the unit of work that loaded it, because that unit is
        /// disposed on return.
        /// </summary>
        public SyncExecutionInfo Retrieve(int id)
        {
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                return unitOfWork.SyncExecutionsInfo.Retrieve(id);
            }
        }

        public List<SyncExecutionInfo> RetrieveAllSyncExecutionInfos()
        {
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                return unitOfWork.SyncExecutionsInfo.RetrieveAll(false);
            }
        }

        /// <summary>
        /// When a row with this ID exists, only the six fields below are copied onto it and the
        /// rest keep their stored values. Otherwise the passed object itself is added. Both paths
        /// commit. For example, an info already stored with ID 5 that arrives as Processing has
        /// only those fields overwritten in its stored row.
        /// </summary>
        public void UpdateSyncExecutionInfo(SyncExecutionInfo obj)
        {
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                // This lookup decides between update and add, so an object whose ID matches no row
                // is added as new.
                var objFromDatabase = unitOfWork.SyncExecutionsInfo.Retrieve(obj.SyncExecutionInfoID);

                if (objFromDatabase != null)
                {
                    objFromDatabase.InitialDate = obj.InitialDate;
                    objFromDatabase.FinalDate = obj.FinalDate;
                    objFromDatabase.Status = obj.Status;
                    objFromDatabase.Description = obj.Description;
                    objFromDatabase.ErrorMessage = obj.ErrorMessage;
                    objFromDatabase.ErrorStackTrace = obj.ErrorStackTrace;

                    unitOfWork.SyncExecutionsInfo.Update(objFromDatabase);
                }
                else
                {
                    unitOfWork.SyncExecutionsInfo.Add(obj);
                }

                unitOfWork.Commit();
            }
        }
    }
}
