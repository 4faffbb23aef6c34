/*
 * Builds the counter and supply lists for one device model by reading integer values over SNMP
 * from the device given to the constructor. On color devices, the overall counter splits its total
 * into mono and color using a sum of per-size mono readings. Prints and copies add two color
 * readings to one mono reading, and several single-value counters follow. A probe read of size
 * index 11 then picks one of two index layouts for the paper-size counters, and the two layouts
 * map the same indexes to different sizes. The base class fills the supplies, and only part
 * numbers that are still empty get set.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikFSC8525MFP : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that all reads and AddCounter calls below target.
        /// </summary>
        public JalrovikFSC8525MFP(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The base LoadCountersList is not called. Every counter this method adds is created here
        /// and passed to Statistic.AddCounter in the order shown.
        /// </summary>
        public override void LoadCountersList()
        {
        
            // The overall total always comes from the inherited OIDGeneral, and only its mono and
            // color split depends on the device type.
            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // On a monochrome device the whole total counts as mono, and Color is not set.
            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
            }
            else
            {
                // Adds the column 7 mono readings for indexes 1 to 9 onto the new counter's Mono.
                // Indexes 10 to 12 are not included in this sum, which feeds the color subtraction
                // below.
                for (int i = 1; i <= 9; i++)
                {
                    counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i, _printerDevice);
                }
                // If the total is 1000 and the mono sum is 700, then Color is 300. When the total
                // is smaller than the mono sum, Mono is set to 0 and Color is left unset, so no
                // negative color is recorded.
                if (counter.Total >= counter.Mono)
                {
                    counter.Color = counter.Total - counter.Mono;
                }
                else
                {
                    counter.Mono = 0;
                }
                
            }
            Statistic.AddCounter(_printerDevice, counter);

            // Prints take mono from the entry ending in 1 and color as the sum of the entries
            // ending in 3 and 2. Total is derived, so 800 mono plus 150 and 50 color gives 1000.
            counter = new Counter(CounterType.Prints);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Copies use the same three-entry pattern as prints in the neighbouring table column,
            // again with Total derived from Mono plus Color.
            counter = new Counter(CounterType.Copies);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // The chained assignment stores one scan reading in both Total and Mono.
            counter = new Counter(CounterType.MONO_SCANS);
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // This counter, and the fax and expedient counters after it, carry only a Total, so
            // their Mono and Color stay unset.
            counter = new Counter(CounterType.TOLERANCE_SUPPLIES);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.MONO_FAX);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TOTAL_EXPEDIENT);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Probes the index layout by reading the value at size index 11 as text and checking
            // it with int.TryParse. Only whether the parse succeeds decides which branch fills the
            // size counters.
            string result = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString();
            int number = 0;
            bool isNumber;
            isNumber = int.TryParse(result, out number);

            // Uses the same twelve-index layout as JalrovikFSc8500dn. Columns 6, 7 and 8 give
            // Total, Mono and Color for each index, plain and emboss sizes alternate from A3 at 1
            // to B4 emboss at 10, and Mono ends as the column 7 reading.
            if (isNumber)
            {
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

                // Letter adds indexes 11 and 12 within each column, so Total, Mono and Color are
                // each a two-reading sum. Total is not rebuilt from Mono plus Color.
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
            else
            {
                // In this layout index 1 is A4, 2 is A4 emboss, 3 is A5, 4 is A5 emboss, 5 is A6
                // emboss, 6 is B4 and 7 is B4 emboss, while 8 and 9 together form letter. No
                // IMAGE_A3 or plain IMAGE_A6 counter is added in this branch, and Mono and Color
                // are read directly without the Total copy step.
                counter = new Counter(CounterType.IMAGE_A4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.IMAGE_A4_EMBOSS);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.IMAGE_A5);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.IMAGE_A5_EMBOSS);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 5 is read into IMAGE_A6_EMBOSS here, while the same index fills IMAGE_A5
                // in the twelve-index branch.
                counter = new Counter(CounterType.IMAGE_A6_EMBOSS);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.IMAGE_B4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.IMAGE_B4_EMBOSS);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Letter sums indexes 8 and 9 in each column, so totals of 20 and 4 give 24, with
                // Mono and Color summed the same way.
                counter = new Counter(CounterType.IMAGE_LETTER);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }

           
        }


        /// <summary>
        /// The base fills SuppliesList first. The loop then gives the full description as part
        /// number to each supply whose description contains "tk" in any case and whose part number
        /// is null or empty, so a part number already set is kept. Unlike JalrovikFSC8520MFP, the
        /// description is copied whole rather than with its last character removed.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {

                    supply.PartNumber = supply.Description;
                }
            }
        }
    }
}
