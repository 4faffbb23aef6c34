/*
 * Asynchronous contract to ask whether a sync is processing and to start an ordinary or a full
 * sync, each returning a StartSyncResultModel.
 */
using System.Threading.Tasks;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface I360SyncApiService
    {
        Task<bool> IsProcessing();

        Task<StartSyncResultModel> StartSync();

        Task<StartSyncResultModel> StartFullSync();
    }
}
