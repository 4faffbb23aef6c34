namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OceModels
{
    /// <summary>
    /// Extra Océ counters read by table index: a member named C_&lt;index&gt; reads that index into
    /// the CounterType of the same name. No extra counter is listed, so the default model reads
    /// only the counters it names.
    /// </summary>
    public enum OceDefaultEngineExtraCounters
    {
    }
}
