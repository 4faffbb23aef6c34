namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Destination of a version 3 scan flow; same names and numbers as the host's DestinationType.
    /// </summary>
    public enum DestinationType
    {
        None = 0,
        DefaultFolder = 1,
        UserFolder = 2,
        Ftp = 3,
        Email = 4
    }
}
