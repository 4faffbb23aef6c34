/*
 * Batch states; New is 0 and so is the default, and the OCR states take the values 7 and 8.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule
{
    public enum ScanFlowBatchStatus
    {
        New = 0,
        FilesPendent = 1,
        FilesCommitted = 2,
        Sending = 3,
        Canceled = 4,
        Finished = 5,
        Failure = 6,
        FilesWaitingOCR = 7,
        FilesExecutingOCR = 8,
    }
}
