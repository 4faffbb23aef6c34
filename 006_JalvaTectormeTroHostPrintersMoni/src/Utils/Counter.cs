namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Utils
{
    /// <summary>
    /// Special supply values: Undefined is the Printer MIB "unknown" (-2); MinLevel and MaxLevel
    /// are the ends of a percentage level.
    /// </summary>
    public enum Counter
    {
        Undefined = -2,
        MinLevel = 0,
        MaxLevel = 100
    }
}
