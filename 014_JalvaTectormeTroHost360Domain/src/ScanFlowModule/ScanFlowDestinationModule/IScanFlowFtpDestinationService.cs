namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule
{
    /// <summary>
    /// Sends committed batches bound for Ftp destinations.
    /// </summary>
    public interface IScanFlowFtpDestinationService : IScanFlowDestinationService
    {
    }
}
