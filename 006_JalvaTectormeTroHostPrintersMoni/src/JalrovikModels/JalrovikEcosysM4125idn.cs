/*
 * Handles a monochrome model by replacing counters rather than only appending them. After the base
 * load, any print, copy or BlackOnly counters are removed and re-created from model-specific OIDs,
 * and ScansMono is renamed to TotalScans. GetFirmwareVersion reads one OID and turns any exception
 * into an empty string. The GetIs overrides fix the capability flags.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM4125idn : JalrovikStatistics
    {
        public JalrovikEcosysM4125idn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            }
            catch
            {
                // Any failure in the read, such as no response, yields "" instead of an exception.
                return "";
            }
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Looping over a copy lets Remove change CountersList without disturbing the
            // enumeration.
            foreach(var counter in _printerDevice.CountersList.ToList())
            {
                // These types are removed so that, after this method, their values come from the
                // reads below rather than from the base load.
                if(counter.Type == CounterType.TotalPrintsMono || counter.Type == CounterType.TotalCopyMono || counter.Type == CounterType.BlackOnly)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
                // ScansMono is not among the removed types, so that counter stays in the list and
                // is renamed in place.
                if(counter.Type == CounterType.ScansMono)
                {
                    counter.Type = CounterType.TotalScans;
                }

            }

            Counter counterPrint = new Counter(CounterType.TotalPrintsMono);
            // An assignment expression yields the assigned value, so a single SNMP read sets Total
            // and Mono to the same number.
            counterPrint.Mono = (counterPrint.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice)));
            Statistic.AddCounter(_printerDevice, counterPrint);


            Counter counterCopy = new Counter(CounterType.TotalCopyMono);
            counterCopy.Mono = (counterCopy.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice)));
            Statistic.AddCounter(_printerDevice, counterCopy);

            Counter counterScan = new Counter(CounterType.BlackOnly);
            // Only Total is set here. Mono keeps whatever the Counter constructor leaves in it.
            counterScan.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterScan);

        }
    }
}
