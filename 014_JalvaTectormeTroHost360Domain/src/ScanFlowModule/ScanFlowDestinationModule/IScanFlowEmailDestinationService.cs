namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule
{
    /// <summary>
    /// Sends committed batches bound for Email destinations.
    /// </summary>
    public interface IScanFlowEmailDestinationService : IScanFlowDestinationService
    {
    }
}
