using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Links a row of an HP counter table (its last OID index) to the counter type it is stored
    /// as.
    /// </summary>
    public class CounterConnect
    {
        public int Id { get; set; }
        public CounterType Type { get; set; }
    }
}
