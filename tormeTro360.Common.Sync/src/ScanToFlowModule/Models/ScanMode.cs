namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Sides scanned, version 1.
    /// </summary>
    public enum ScanMode
    {
        Simplex = 0,
        Duplex = 1
    }
}
