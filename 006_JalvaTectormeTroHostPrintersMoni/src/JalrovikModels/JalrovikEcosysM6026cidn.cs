/*
 * Reads labelled firmware parts over SNMP and then post-processes the counters the shared Jalrovik
 * loader produced. Printing counters keep only their total, and the fax-scan counter is relabelled
 * as a sheet counter. After that, six more counters with Total only are read from a separate
 * table. The supply pass fills in part numbers after the base loader has run.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Builds on the shared Jalrovik counters, then adjusts them and adds this model's extra
    /// counters.
    /// </summary>
    class JalrovikEcosysM6026cidn : JalrovikStatistics
    {
        public JalrovikEcosysM6026cidn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Each part is prefixed with a label and the parts are joined with "¬". Only indexes
            // 1, 2 and 4 are read, so index 3 is not part of the result.
            return "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                "Mechanism:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                "Scanner:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // The base loader has to run first, since the loop below edits the counters it has
            // already placed in CountersList.
            base.LoadCountersList();

            foreach (var c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.Impressao)
                {
                    // Zeroing the split leaves Impressao with only its Total for this model.
                    c.Mono = 0;
                    c.Color = 0;
                }

                // The counter is retyped in place rather than copied, so afterwards the list holds
                // no FAX_DIGITALIZACAO entry from the base loader.
                if (c.Type == CounterType.FAX_DIGITALIZACAO)
                    c.Type = CounterType.FOLHAS;
            }

            // The six extra counters come from one table: indexes .1/.2/.3 select
            // Basic/Intermediate/Full, and the last index 1 or 2 selects the plain or _2 variant.
            var counter = new Counter(CounterType.Basic);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.INTERMEDIATE);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Full);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.BASIC_2);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.INTERMEDIATE_2);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FULL_2);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Same part-number fallback as the other Jalrovik models: a description containing "tk"
        /// fills an empty PartNumber.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supplie in _printerDevice.SuppliesList)
            {
                if (supplie.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplie.PartNumber))
                    supplie.PartNumber = supplie.Description;
            }
        }
    }
}
