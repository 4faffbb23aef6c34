namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Sides scanned, version 5.
    /// </summary>
    public enum ScanMode
    {
        Simplex = 0,
        Duplex = 1
    }
}
