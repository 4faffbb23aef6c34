namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Extra Canon counters the engines read by table index: a member named C_&lt;index&gt; reads
    /// that index into the CounterType of the same name. No extra counter is listed, so the
    /// engines read only the counters they name.
    /// </summary>
    public enum CanonDeaultEngineExtraCounters
    {
    }
}
