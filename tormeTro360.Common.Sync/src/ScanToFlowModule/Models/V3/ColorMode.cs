namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Colour of a version 3 scan.
    /// </summary>
    public enum ColorMode
    {
        BlackAndWhite = 0,
        Grayscale = 1,
        Color = 2
    }
}
