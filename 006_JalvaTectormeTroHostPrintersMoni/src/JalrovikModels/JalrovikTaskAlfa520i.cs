/*
 * Collects counters for another device model over SNMP without calling the base counter logic, and
 * tags supplies with part numbers. LoadCountersList first records the job counters, passing each
 * one through ApplyMonoAndAdd, which decides whether Mono copies Total. It then reads a fixed
 * twelve-index paper-size table in three columns and records one counter per size plus a combined
 * sheet counter. LoadSuppliesList runs the base loader and then fills in missing part numbers.
 * Everything here targets the _printerDevice stored by the constructor.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.FileSystem;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    //TASK ALFA 520i.
    public class JalrovikTaskAlfa520i : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that every query and AddCounter call in this class uses.
        /// </summary>
        public JalrovikTaskAlfa520i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Finishes a single-value counter. When apply is true, Mono becomes a copy of Total (a
        /// Total of 4,000 gives Mono = 4,000); when it is false, Mono is left as it is. Either way
        /// the counter is recorded, so Total has to be set before the call.
        /// </summary>
        private void ApplyMonoAndAdd(Counter counter, bool apply)
        {
            if (apply)
            {
                counter.Mono = counter.Total;
            }
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadCountersList()
        {
            Counter counter;
            //Total Counter.
            counter = new Counter(CounterType.TotalPrints);
            // The total, prints and copies counters are treated as all-mono values by passing
            // true.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            ApplyMonoAndAdd(counter, true);

            //Printer counter.
            counter = new Counter(CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            ApplyMonoAndAdd(counter, true);

            //Copy print counter.
            counter = new Counter(CounterType.Copies);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            ApplyMonoAndAdd(counter, true);

            //Scanner counter.
            counter = new Counter(CounterType.Scans);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            // The scans, fax and list counters pass false, so only their Total is filled.
            ApplyMonoAndAdd(counter, false);

            //Fax sent counter.
            counter = new Counter(CounterType.FaxSent);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice); 
            ApplyMonoAndAdd(counter, false);

            //Fax/Lists received counter.
            counter = new Counter(CounterType.FaxReceived);
            // This OID and the one read for TotalLists below are the same two entries that the
            // 500ci adds together into TotalPagesPrinted; here they stay as two separate counters.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            ApplyMonoAndAdd(counter, false);

            //Lists sent counter.
            counter = new Counter(CounterType.TotalLists);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            ApplyMonoAndAdd(counter, false);

             //A5 counter.
            counter = new Counter(CounterType.A5);
            // Each size row reads column .6 for Total, .7 for Mono and .8 for Color at a single
            // index, from index 1 (A5) to index 10 (others). Unlike the 500ci, no check selects
            // another layout, so the twelve-index layout is always assumed.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //A5R counter.
            counter = new Counter(CounterType.A5R);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //A4 counter.
            counter = new Counter(CounterType.A4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //A4R counter.
            counter = new Counter(CounterType.A4R);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //A3 counter.
            counter = new Counter(CounterType.A3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //B5 counter.
            counter = new Counter(CounterType.B5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //B5R counter.
            counter = new Counter(CounterType.B5R);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //B4 counter.
            counter = new Counter(CounterType.B4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //13x19 counter.
            counter = new Counter(CounterType.Thirteen);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //OTHER counter.
            counter = new Counter(CounterType.Others);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //SheetCounter.
            counter = new Counter(CounterType.SheetCounter);
            // The sheet Total adds indexes 11 and 12 of the .6 column; for example, 5,000 plus 700
            // gives 5,700.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            counter.Mono = counter.Total;
            // Mono and Color take their index 11 values first, and the += lines below add index
            // 12, so these plain assignments must come before them.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// After the base fills SuppliesList, copies Description into PartNumber only for supplies
        /// whose description contains tk and whose part number is still null or empty. A part
        /// number the base has already set is kept; an empty one gets the description.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Lower-casing makes the match case-insensitive, and Contains accepts tk anywhere
                // in the text, including in the middle of a word.
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }
    }
}
