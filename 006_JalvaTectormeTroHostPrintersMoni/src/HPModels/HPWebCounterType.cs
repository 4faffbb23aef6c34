namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Paper sizes as named in the keys of the HP usage web page
    /// (UsagePage.ImpressionsByMediaSizeTable.&lt;job&gt;.&lt;size&gt;.&lt;Total|Monochrome|Color&gt;).
    /// </summary>
    public enum HPWebCounterType
    {
        A4,
        A4Rotated,
        A3
    }
}
