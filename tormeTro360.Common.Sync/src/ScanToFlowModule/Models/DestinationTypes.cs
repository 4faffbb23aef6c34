namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Destination of a version 1 scan flow: none, a local folder or FTP.
    /// </summary>
    public enum DestinationTypes
    {
        SemDestino = 0,
        Local = 1,
        Ftp = 2
    }
}
