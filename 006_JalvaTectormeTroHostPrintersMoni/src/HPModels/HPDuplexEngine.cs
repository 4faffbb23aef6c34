using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Adds the engine duplex counter: the duplex impressions of the HP per-size tables, mono from
    /// the duplex table and colour from the colour table.
    /// </summary>
    public class HPDuplexEngine : HPStatistics
    {
        // Paper sizes the HP per-size tables report duplex impressions for.
        private static readonly List<int> DuplexSizes = new List<int> { 1, 2, 3, 10, 17, 25, 26, 34, 36, 45, 89, 101 };
        private const string OIDDuplexMonoPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.";
        private const string OIDDuplexColorPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.";

        public HPDuplexEngine(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter duplex = new Counter(CounterType.Duplex);
            foreach (int size in DuplexSizes)
            {
                duplex.Mono += SnmpHelper.GetResponseInt32(OIDDuplexMonoPrefix + size + ".0", _printerDevice);
                duplex.Color += SnmpHelper.GetResponseInt32(OIDDuplexColorPrefix + size + ".0", _printerDevice);
            }
            duplex.Total = duplex.Mono + duplex.Color;
            AddCounter(_printerDevice, duplex);
        }
    }
}
