namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Colour of a version 1 scan.
    /// </summary>
    public enum ColorMode
    {
        Black_White = 0,
        GreyScale = 1,
        Colored = 2
    }
}
