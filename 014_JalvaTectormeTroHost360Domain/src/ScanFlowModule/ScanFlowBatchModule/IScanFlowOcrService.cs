/*
 * Runs OCR work and reports whether a run is under way.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public interface IScanFlowOcrService
    {
        bool IsExecuting();
        void DoOcr();
    }
}
