namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrintCost
    {
        decimal SimplexMono { get; set; }
        decimal SimplexColor { get; set; }
        decimal DuplexMono { get; set; }
        decimal DuplexColor { get; set; }
    }
}
