namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Sides scanned, version 4: one or both.
    /// </summary>
    public enum ScanMode
    {
        Unilateral = 0,
        Bilateral = 1
    }
}
