namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// What a disable-accounting rule pattern is matched against; same numbers as the host's enum, which the host casts to.
    /// </summary>
    public enum DisablePrinterAccountingRuleTypes
    {
        DriverOrPort = 1,
        ManufacturerOrModel = 2
    }
}
