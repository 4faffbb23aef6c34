namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule
{
    /// <summary>
    /// Sends committed batches bound for SharePoint destinations.
    /// </summary>
    public interface IScanFlowSharePointDestinationService : IScanFlowDestinationService
    {
    }
}
