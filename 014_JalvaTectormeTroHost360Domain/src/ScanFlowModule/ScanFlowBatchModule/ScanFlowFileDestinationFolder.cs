/*
 * Folder a file goes to; no member is 0, the default.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public enum ScanFlowFileDestinationFolder
    {
        SharedFolder = 1,
        WorkFolder = 2,
    }
}
