/*
 * Runs the scan-flow OCR step asynchronously and reports whether it is executing.
 */
using System.Threading.Tasks;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface IScanFlowOcrApiService
    {
        Task Execute();

        Task<bool> IsExecuting();
    }
}
