/*
 * Reads a shorter counter set than the FS3140MFP reader from one printer over SNMP and records
 * each counter through Statistic.AddCounter. Supply loading is left entirely to
 * JalrovikStatistics. The first seven counters go through ApplyMonoAndAdd, whose flag decides
 * whether Mono mirrors Total. The rest each read a single ...42.2.1.1.1.6.1.N value and mirror
 * Total into Mono inline, so no Color value is read anywhere.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Counter reader for one model; the device handed to the constructor is the target of every
    /// read and AddCounter call.
    /// </summary>
    public class JalrovikFS3540 : JalrovikStatistics
    {
        public JalrovikFS3540(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Shared end of each block. With apply true, Mono is set to Total before the counter is
        /// added, so a read of 500 is stored as Total 500 and Mono 500. With false, Mono is left
        /// untouched. The counter is added in both cases.
        /// </summary>
        private void ApplyMonoAndAdd(Counter counter, bool apply)
        {
            if (apply)
                counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);
        }

        private Counter CreateSingletonCounter(List<Counter> list, CounterType type)
        {
            foreach (var c in list)
            {
                if (c.Type == type)
                    return c;
            }

            return new Counter(type);
        }

        /// <summary>
        /// Unlike the FS3140MFP reader, Copy through Availables each come from one OID, so Mono
        /// always equals Total for them.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Copier);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            ApplyMonoAndAdd(counter, true);

            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            ApplyMonoAndAdd(counter, true);

            counter = new Counter(CounterType.PageFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            ApplyMonoAndAdd(counter, true);

            // Scanned and the session counters pass false, so only their Total is set.
            counter = new Counter(CounterType.Scanned);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            counter = new Counter(CounterType.DuplexSessions);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            counter = new Counter(CounterType.SimplexSessions);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            // DuplexSessionsColor here takes the single ...3.1.4.1.1.1 value, which the FS3140MFP
            // reader instead adds into DuplexSessionsMonoAndColor.
            counter = new Counter(CounterType.DuplexSessionsColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            // These blocks do inline what ApplyMonoAndAdd(counter, true) does. The last OID digit
            // picks the counter, running 1 to 7 and then 9 for Availables.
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
        /// Only delegates to the base loader, so unlike the FS3140MFP and FS3640 readers, no part
        /// numbers are filled from descriptions.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
