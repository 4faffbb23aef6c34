namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Colour of a version 4 scan.
    /// </summary>
    public enum ColorMode
    {
        BlackAndWhite = 0,
        GrayScale = 1,
        Color = 2
    }
}
