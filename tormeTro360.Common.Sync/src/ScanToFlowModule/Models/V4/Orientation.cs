namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Page orientation, version 4.
    /// </summary>
    public enum Orientation
    {
        Portrait = 0,
        Landscape = 1
    }
}
