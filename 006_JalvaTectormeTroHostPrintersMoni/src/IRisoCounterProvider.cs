using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Riso devices hand out their counters as one list read from the device.
    /// </summary>
    public interface IRisoCounterProvider
    {
        List<Counter> Counters { get; }
    }
}
