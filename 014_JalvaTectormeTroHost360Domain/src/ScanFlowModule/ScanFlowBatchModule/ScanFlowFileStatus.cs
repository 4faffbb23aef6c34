/*
 * Per-file send state; Pending is 0, so it is the default.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public enum ScanFlowFileStatus
    {
        Pending = 0,
        Processing = 1,
        Sent = 2,
    }
}
