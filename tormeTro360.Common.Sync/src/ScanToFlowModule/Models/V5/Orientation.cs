namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Page orientation, version 5.
    /// </summary>
    public enum Orientation
    {
        Portrait = 0,
        Landscape = 1
    }
}
