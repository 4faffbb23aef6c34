namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Utils
{
    /// <summary>
    /// Special values of a supply's capacity, level and remaining status. NoApply and Undefined
    /// are the Printer MIB "other" (-1) and "unknown" (-2); MinLevel and MaxLevel are the ends of
    /// a percentage level.
    /// </summary>
    public enum Counter
    {
        NoApply = -1,
        Undefined = -2,
        MinLevel = 0,
        MaxLevel = 100
    }
}
