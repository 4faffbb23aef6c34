/*
 * Reads counters for one Epson series over SNMP: first a total-pages counter from the base
 * OIDGeneral, then four counters split into mono and color from vendor OIDs. Each counter is
 * filled and passed to Statistic.AddCounter with the device, so they are added in a fixed order.
 * Supplies come from the base implementation with only MaxCapacity overwritten, and the serial
 * number is read directly from a vendor OID.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonL565Series : EpsonStatistics
    {
        public EpsonL565Series(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Runs after the base load, so every supply on the device's list gets MaxCapacity -2,
            // including any that were already there.
            foreach (Supply supply in _printerDevice.SuppliesList)
                supply.MaxCapacity = -2;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.TotalPages);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalPagesPrinted);
            // The code reads column .4 as Total and column .5 as Color under the same vendor
            // table; the final index (1, 2 or 3) selects which counter is read.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.1", _printerDevice);
            // Mono stays equal to Total unless a positive Color was read; for example Total 1000
            // and Color 0 gives Mono 1000, while Color 300 gives Mono 700.
            if (counter.Color > 0)
                counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopiesA4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.2", _printerDevice);
            if (counter.Color > 0)
                counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalScanScanner);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.3", _printerDevice);
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.3", _printerDevice);
            if (counter.Color > 0)
                counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalScanEscaners);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.2", _printerDevice);
            // Unlike the three counters above, Mono here is Total minus Color with no check on
            // Color; Total 500 and Color 120 gives Mono 380.
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
