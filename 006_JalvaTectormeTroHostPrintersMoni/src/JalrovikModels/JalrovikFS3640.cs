/*
 * Reports fixed capabilities for one printer model, reads its firmware version and a set of usage
 * counters over SNMP, and fills blank supply part numbers from their descriptions. The GetIs
 * overrides set IsCopier, IsDuplex and IsScan to true and IsFax and IsColor to false on the stored
 * PrinterDevice, without querying the device. LoadCountersList follows the FS3540 reader block for
 * block, with two differences: it adds a Duplex counter, and it stores the ...4.1.1.1 value as
 * DuplexSessionsMonoAndColor instead of DuplexSessionsColor. LoadSuppliesList repeats the
 * FS3140MFP part-number rule after the base loading.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Counter and capability reader for one model; every override acts on the PrinterDevice given
    /// to the constructor.
    /// </summary>
    public class JalrovikFS3640 : JalrovikStatistics
    {
        public JalrovikFS3640(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        /// <summary>
        /// Each of these capability overrides writes a constant onto the stored device, so the
        /// result does not depend on what the device itself reports.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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

        /// <summary>
        /// Takes the firmware text from a single OID through the untyped GetResponse and converts
        /// the result with ToString.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
        }

        /// <summary>
        /// Same helper as in the FS3540 reader: true copies Total into Mono before AddCounter, and
        /// false adds the counter with Mono untouched.
        /// </summary>
        private void ApplyMonoAndAdd(Counter counter, bool apply)
        {
            if (apply)
                counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Counters passed with false (Scanned, Duplex and the session counters) carry only Total.
        /// All others have Mono equal to Total, since no separate Mono or Color OIDs are read.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Copier);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Here the Copier counter copies Total into Mono, as the 3540 and 3140MFP readers
            // also do.
            ApplyMonoAndAdd(counter, true);

            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            ApplyMonoAndAdd(counter, true);

            counter = new Counter(CounterType.PageFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            ApplyMonoAndAdd(counter, true);

            counter = new Counter(CounterType.Scanned);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            counter = new Counter(CounterType.DuplexSessions);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            // Duplex is the only counter in this method read from the ...1347.46 branch instead of
            // ...1347.42, and it is stored as Total only.
            counter = new Counter(CounterType.Duplex);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.46.10.1.1.5.3", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            counter = new Counter(CounterType.SimplexSessions);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            // The ...3.1.4.1.1.1 value alone becomes DuplexSessionsMonoAndColor here, whereas the
            // FS3140MFP reader adds a second OID to it.
            counter = new Counter(CounterType.DuplexSessionsMonoAndColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            // From Copy on, each block reads one value at ...6.1.N and copies it into Mono inline;
            // N runs 1 to 7 and then 9 for Availables.
            counter = new Counter(CounterType.Copy);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PagesFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scansion);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TransmittedFaxes);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FaxesPrinted);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ListFaxes);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Availables);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// After the base loading, a supply whose lowercased Description contains "tk" and whose
        /// PartNumber is null or empty gets its Description as PartNumber; for example, "TK-5"
        /// fills both. Description must not be null for ToLower.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach(var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }
    }
}
