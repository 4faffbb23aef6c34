namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Colour of a version 5 scan.
    /// </summary>
    public enum ColorMode
    {
        Monochrome = 0,
        GrayScale = 1,
        Color = 2
    }
}
