namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Page orientation, version 1.
    /// </summary>
    public enum Orientation
    {
        Portrait = 0,
        Landscape = 1
    }
}
