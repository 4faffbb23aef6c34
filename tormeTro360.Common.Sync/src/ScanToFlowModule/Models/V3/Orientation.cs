namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Page orientation, version 3.
    /// </summary>
    public enum Orientation
    {
        Portrait = 0,
        Landscape = 1
    }
}
