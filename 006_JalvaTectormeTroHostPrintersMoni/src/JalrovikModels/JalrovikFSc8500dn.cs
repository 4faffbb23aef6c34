/*
 * Builds the counter and supply lists for one device model by reading integer values over SNMP
 * from the device passed to the constructor. LoadCountersList fills every counter itself, in a
 * fixed order: overall total, prints, copies, scans, the extra counters from GetSpecificScans,
 * then paired plain and emboss counters for each paper size. Each counter is a new object handed
 * to Statistic.AddCounter, and the local variable is only reused as a reference. LoadSuppliesList
 * lets the base class fill the supplies first and then rewrites the part numbers of matching
 * entries.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikFSc8500dn : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read and every AddCounter call in this class targets.
        /// </summary>
        public JalrovikFSc8500dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The base LoadCountersList is not called, so the counters created below are the only ones
        /// this method adds.
        /// </summary>
        public override void LoadCountersList()
        {
            // The overall total comes from the inherited OIDGeneral, and Mono and Color are not
            // set for this counter.
            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // A single prints reading is recorded as both Total and Mono, so no color share is
            // kept for prints.
            counter = new Counter(CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Total is derived rather than read: 400 mono copies and 100 color copies give a Total
            // of 500.
            counter = new Counter(CounterType.Copies);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Scans follow the prints pattern, with one reading used for both Total and Mono.
            counter = new Counter(CounterType.Scans);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // GetSpecificScans runs after the general Scans counter is added and before any
            // paper-size counter.
            GetSpecificScans();

            // Each paper-size counter reads three values that share a final index: column 6 gives
            // Total, 7 gives Mono and 8 gives Color, and Mono ends as the column 7 reading.
            // Indexes run from 1 to 12, with plain and emboss sizes alternating: A3 is 1, A3
            // emboss is 2, A4 is 3, and so on up to B4 emboss at 10.
            counter = new Counter(CounterType.IMAGE_A3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.IMAGE_A3_EMBOSS);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.IMAGE_A4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.IMAGE_A4_EMBOSS);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.IMAGE_A5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.IMAGE_A5_EMBOSS);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.IMAGE_A6);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.IMAGE_A6_EMBOSS);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.IMAGE_B4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.IMAGE_B4_EMBOSS);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Letter combines indexes 11 and 12 in every column. Totals of 30 and 5 give a Total
            // of 35, and Mono and Color are each the sum of their two readings. Total is not
            // recomputed from Mono plus Color.
            counter = new Counter(CounterType.IMAGE_LETTER);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Calls the base first so SuppliesList is filled. It then sets the part number of each
        /// supply whose description contains "tk" in any case to the full description, replacing
        /// any part number already present.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("tk"))
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }

    }
}
