using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Xerox models that report their pages by colour level (the colour coverage bands).
    /// </summary>
    public interface IColorLevelBehavior
    {
        List<Counter> GetColorLevelListCounters();
    }
}
