/*
 * Returns every recorded sync execution info entry as a list.
 */
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface ISyncExecutionInfoApiService
    {
        List<SyncExecutionInfo> GetAllSyncExecutionsInfo();
    }
}
