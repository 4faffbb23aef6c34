namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IDisablePrinterAccountingRule
    {
        int ID { get; set; }
        DisablePrinterAccountingRuleTypes Type { get; set; }
        string Pattern { get; set; }
    }
}
