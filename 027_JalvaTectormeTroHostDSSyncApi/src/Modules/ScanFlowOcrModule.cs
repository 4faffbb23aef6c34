/*
 * Lets a caller start OCR with a POST to Execute, which answers 200 once DoOcr returns. A GET to
 * IsExecuting returns the service's running state.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using Nancy;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class ScanFlowOcrModule : NancyModule
    {
        public ScanFlowOcrModule(IScanFlowOcrService scanFlowOcrService)
                : base("/JalvaTec/tormeTro/Host/ScanFlow/Ocr")
        {
            Post("Execute", parameters =>
            {
                scanFlowOcrService.DoOcr();
                return HttpStatusCode.OK;
            });

            Get("IsExecuting", parameters =>
            {
                return scanFlowOcrService.IsExecuting();
            });
        }
    }
}
