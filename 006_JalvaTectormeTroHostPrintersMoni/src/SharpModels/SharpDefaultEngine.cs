using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Sharp reader for models with no reading of their own, and the shared counter engine of
    /// many MX models. The counters come from the Sharp job counter table
    /// (.1.3.6.1.4.1.2385.1.1.19.2.1.3.&lt;job&gt;.&lt;kind&gt;.&lt;colour&gt;), in the layout the MX
    /// models share: row 61 is black and white, 63, 64 and 80 the colour modes, 50 the total of
    /// the scanner. Supplies come from the Printer MIB.
    /// </summary>
    public class SharpDefaultEngine : SharpStatistics
    {
        private const string OIDJobCounters = ".1.3.6.1.4.1.2385.1.1.19.2.1.3.";

        public SharpDefaultEngine(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Pages output by every job: black and white plus the colour modes.
            Counter c = new Counter(CounterType.CounterPages);
            c.Mono = Read("5.4.61");
            c.Color = Read("5.4.63") + Read("5.4.64") + Read("5.4.80");
            c.Total = c.Mono + c.Color;
            if (c.Total <= 0)
                c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CounterCopyIn);
            c.Mono = Read("1.4.61");
            c.Color = Read("1.4.63");
            c.Total = c.Mono + c.Color;
            AddCounter(_printerDevice, c);

            c = new Counter(CounterType.DocumentsPrinted);
            c.Mono = Read("4.4.61");
            c.Color = Read("4.4.63") + Read("4.4.64") + Read("4.4.80");
            c.Total = c.Mono + c.Color;
            AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrinterScanned);
            c.Mono = Read("9.4.51");
            c.Color = Read("9.4.53");
            c.Total = c.Mono + c.Color;
            AddCounter(_printerDevice, c);

            // A black and white device gives its pages as mono.
            if (!_printerDevice.IsColor && _printerDevice.CountersList != null)
            {
                foreach (Counter counter in _printerDevice.CountersList)
                {
                    if (counter.Color == 0)
                        counter.Mono = counter.Total;
                }
            }
        }

        private int Read(string row)
        {
            return SnmpHelper.GetResponseInt32(OIDJobCounters + row, _printerDevice);
        }
    }
}
