/*
 * Reports one printer model's capabilities, firmware text, usage counters and supplies by querying
 * the device over SNMP through SnmpHelper. The constructor stores the device in the inherited
 * _printerDevice field, and every other method reads from or writes to that same object. The Get
 * methods set fixed capability flags. LoadCountersList builds Counter objects from vendor-subtree
 * readings and passes each one to Statistic.AddCounter without calling the base version. It
 * chooses between two index layouts for the per-source table based on one probe reading.
 * LoadSuppliesList lets the base class fill the supplies list and then adjusts or empties it.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    internal class JalrovikTaskAlfa4551ci : JalrovikStatistics
    {
        /// <summary>
        /// This constructor body only stores the device; every SNMP query is made later, by the Get
        /// and Load methods, which all read _printerDevice.
        /// </summary>
        public JalrovikTaskAlfa4551ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability methods never query the device; each sets a fixed value for this model,
        /// and here all five flags are true.
        /// </summary>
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
            _printerDevice.IsColor = true;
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
        /// Appends three vendor readings (.5.4.1.5.2 to .5.4.1.5.4) to the base firmware text with
        /// no separator between them, so part boundaries are not marked; e.g. base "A" plus
        /// readings "B", "C" and "D" gives "ABCD".
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return base.GetFirmwareVersion() + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice) +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice) +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice);
        }

        /// <summary>
        /// Every counter comes from direct readings here, not from the base LoadCountersList. Each
        /// block creates a new Counter of one CounterType, fills Total and sometimes Mono and
        /// Color, and passes it to Statistic.AddCounter before the variable is reused for the next
        /// block.
        /// </summary>
        public override void LoadCountersList()
        {

            // The overall total reads OIDGeneral, which is not defined in this class, rather than
            // an OID written out here.
            var totalCounter = new Counter(CounterType.Total);
            totalCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Copy);
            // Copy splits by the last index: .1 is mono, and .2 and .3 are both added into Color.
            // Total is the sum of all three, e.g. mono 100 with color readings 20 and 5 gives
            // Color 25 and Total 125.
            totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            totalCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Print);
            // Print uses the same .1 / .2 + .3 split as Copy, read from column .1.1.1 instead of
            // .1.1.2.
            totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            totalCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Total1_Bw);
            // The same mono / color split again, in column .1.1.3.
            totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            totalCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            // After the sum, Mono is set to Total minus Color. Color keeps the .2 + .3 sum, so
            // Mono + Color equals Total.
            totalCounter.Mono = totalCounter.Total - totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            // From here down to the probe, counters carry only Total, and this method leaves Mono
            // and Color unset.
            totalCounter = new Counter(CounterType.Total_Color);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);


            totalCounter = new Counter(CounterType.Total_Copier);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);

            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Total_Fax);
            // The fax total is the sum of two columns of the same row, .4 and .1.
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            totalCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.TotalMachineFoot);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // The TotalSize and Individually counters read the same three size rows (.1, .2, .3).
            // The final index is .2 for TotalSize and .1 for Individually.
            totalCounter = new Counter(CounterType.TotalSizeA3);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);


            totalCounter = new Counter(CounterType.TotalSizeB4);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);


            totalCounter = new Counter(CounterType.TotalSizeB5);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);


            totalCounter = new Counter(CounterType.IndividuallyA3);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.IndividuallyB4);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.IndividuallyB5);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // The large-size type counters read columns .10, .11 and .12 of the .2.1 table, with
            // final index .1 for the _M counters and .3 for the _C counters.
            totalCounter = new Counter(CounterType.Type_A3_Large_M);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Type_B4_Extra_Large_M);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.EXTRA_LARGE_Type_B5_M);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Type_A3_Large_C);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.Type_B4_Extra_Large_C);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            totalCounter = new Counter(CounterType.EXTRA_LARGE_Type_B5_C);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // temp only receives the parsed value and is not read afterwards; the parse serves
            // only to choose the branch.
            int temp;

            // Probes which layout the device uses. If the column .6 reading at entry 11 is integer
            // text, entries 1 to 12 are read as Cover, Back, Inside, Tray1 and Saddle pairs, plus
            // Total1 from entries 11 and 12. Otherwise the else branch reads a nine-entry layout
            // that has no Cover or Tray1_M counter.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(),
                out temp))
            {
                // In every block, column .6 gives Total, .7 gives Mono and .8 gives Color for the
                // same entry. The Mono = Total assignment is replaced by the .7 reading on the
                // next line, so Mono ends up holding the .7 value.
                totalCounter = new Counter(CounterType.Cover_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Cover_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Back_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);


                totalCounter = new Counter(CounterType.Back_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);


                totalCounter = new Counter(CounterType.Inside_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);


                totalCounter = new Counter(CounterType.Inside_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Tray1_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);


                totalCounter = new Counter(CounterType.Tray1_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Saddle_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);


                totalCounter = new Counter(CounterType.Saddle_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);


                // Total1 adds entries 11 and 12 within each column: Total from .6, Mono from .7
                // and Color from .8. For example, Mono readings of 40 and 10 give Mono 50.
                totalCounter = new Counter(CounterType.Total1);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                totalCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                totalCounter.Mono = totalCounter.Total;
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                totalCounter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                totalCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);
            }
            else
            {
                // The fallback layout uses the same .6, .7 and .8 columns, but the entries shift:
                // entry 1 is Back_M here while it is Cover_M above. A change to one branch's
                // mapping does not carry over to the other branch.
                totalCounter = new Counter(CounterType.Back_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Back_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Inside_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Inside_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                // Entry 5 maps to Tray1_C, and this layout produces no Tray1_M counter.
                totalCounter = new Counter(CounterType.Tray1_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Saddle_M);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                totalCounter = new Counter(CounterType.Saddle_C);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);

                // In this layout Total1 adds entries 8 and 9 within each of the three columns.
                totalCounter = new Counter(CounterType.Total1);
                totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                totalCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                totalCounter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                totalCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, totalCounter);
            }
        }

        /// <summary>
        /// The base class fills SuppliesList first, and a single pass then adjusts part numbers and
        /// counts black entries.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Counts black supplies; this is an entry count, not a sum of levels.
            var total = 0;
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The match runs on the lower-cased description, so "TK" and "tk" both count
                // anywhere in the text. The whole description, not just the matched part, becomes
                // PartNumber.
                if (supply.Description.ToLower().Contains("tk"))
                {
                    supply.PartNumber = supply.Description;
                }

                // The colorant is lower-cased before the comparison, so "Black" and "BLACK" both
                // match.
                if (supply.ColorantValue.ToLower().Equals("black"))
                {
                    total++;
                }
            }

            // Two or more black entries replace the list with an empty one, discarding every
            // supply, including the part numbers set above. With zero or one black entry, the list
            // stays as loaded.
            if (total >= 2)
            {
                _printerDevice.SuppliesList = new List<Supply>();
            }
        }
    }
}
