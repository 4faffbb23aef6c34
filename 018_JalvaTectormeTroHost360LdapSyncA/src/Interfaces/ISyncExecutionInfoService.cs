using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces
{
    /// <summary>
    /// Stores and clears sync execution records.
    /// </summary>
    public interface ISyncExecutionInfoService
    {
        SyncExecutionInfo Retrieve(int id);

        /// <summary>
        /// Retrieves all SyncExecutionInfo Objects from Storage.
        /// </summary>
        /// <returns>A List with SyncExecutionInfo Objects.</returns>
        List<SyncExecutionInfo> RetrieveAllSyncExecutionInfos();
        void UpdateSyncExecutionInfo(SyncExecutionInfo obj);

        void ClearAllSyncExecutionInfos();
        /// <summary>
        /// Clears only the records belonging to the named domain.
        /// </summary>
        void ClearAllSyncExecutionInfosFromDomain(string domainName);
    }
}
