/*
 * Single call that sends committed scan flow content to its destinations.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule
{
    public interface IScanFlowDestinationService
    {
        void SendCommitted();
    }
}
