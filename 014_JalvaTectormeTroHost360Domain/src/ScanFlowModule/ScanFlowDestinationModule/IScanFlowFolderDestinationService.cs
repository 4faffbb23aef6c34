namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule
{
    /// <summary>
    /// Sends committed batches bound for Folder destinations.
    /// </summary>
    public interface IScanFlowFolderDestinationService : IScanFlowDestinationService
    {
    }
}
