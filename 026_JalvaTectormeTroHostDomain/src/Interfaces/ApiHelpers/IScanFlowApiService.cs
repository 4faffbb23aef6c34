/*
 * Asynchronous scan-flow operations that clear obsolete files and send committed files, plus a
 * check of whether a run is executing.
 */
using System.Threading.Tasks;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface IScanFlowApiService
    {
        Task ClearObsoleteFiles();

        Task SendCommittedFiles();

        Task<bool> IsExecuting();
    }
}
