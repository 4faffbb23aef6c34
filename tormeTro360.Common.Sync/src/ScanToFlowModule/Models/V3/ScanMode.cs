namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Sides scanned, version 3.
    /// </summary>
    public enum ScanMode
    {
        Simplex = 0,
        Duplex = 1
    }
}
