namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// Colour forcing of a printer.
    /// </summary>
    public enum ForceColorType
    {
        Automatic = 0,
        AlwaysBlackAndWhite = 1,
        AlwaysColor = 2
    }
}
