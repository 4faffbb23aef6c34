/*
 * Sends committed files and reports whether it is already running.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule
{
    public interface IScanFlowDestinationManager
    {
        void SendCommittedFiles();
        bool IsExecuting();
    }
}
