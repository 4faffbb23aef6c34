/*
 * Reads this model's usage counters over SNMP and registers each one for the device through
 * Statistic.AddCounter, in a fixed order: page, copy, total, scan, fax, scan count and fax
 * received, then one counter per paper size. Every reading is treated as mono only, so Mono
 * mirrors Total, except for B4, which reads its own mono and colour entries. The paper-size
 * counters come from one of two index layouts of the same SNMP table. Which layout is used depends
 * on whether entry 11 of that table returns something that parses as an integer. Supplies are not
 * overridden and come from JalrovikStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    internal class JalrovikCD1330_DC2330 : JalrovikStatistics
    {
        /// <summary>
        /// Every SNMP read and AddCounter call in LoadCountersList goes through this stored device,
        /// so it must be set before counters are loaded.
        /// </summary>
        public JalrovikCD1330_DC2330(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }


        /// <summary>
        /// Each block creates a fresh Counter of one type, fills it from one or two reads, and adds
        /// it at once. Reusing the single variable is safe only because each add happens before the
        /// next new Counter.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Page);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Copy);
            // The chained assignment stores the same reading in both Total and Mono. It is
            // equivalent to the two-line form used in the later blocks.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Total);
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //-------Scans
            counter = new Counter(CounterType.Scan);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //-------Group (Fax)
            counter = new Counter(CounterType.Fax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanCount);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //-------Fax RX
            counter = new Counter(CounterType.FaxRx);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            // FaxRx is the sum of two entries. For example, readings of 40 and 15 give Total 55,
            // which Mono then copies.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


            // value only receives the parse result and is not read afterwards. What matters is
            // whether the parse succeeds.
            int value = 0;

            // If entry 11 parses, the longer layout is used, with A4 at index 1 through Statement
            // at index 10. If it does not, the shorter layout after this block is used, with
            // Letter at index 1.
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(),
                out value))
            {
                //A4
                counter = new Counter(CounterType.RectoVerso4_A4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //Legal
                counter = new Counter(CounterType.RectoVerso4_Legal);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //Letter
                counter = new Counter(CounterType.RectoVerso4_Letter);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //NPA
                counter = new Counter(CounterType.RectoVerso4_NPA);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //A3
                counter = new Counter(CounterType.RectoVerso4_A3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //Ledger
                counter = new Counter(CounterType.RectoVerso4_Ledger);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //B4
                counter = new Counter(CounterType.RectoVerso4_B4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = counter.Total;
                // Unlike the other sizes, B4 then replaces Mono with the .7.1.7 entry and sets
                // Color from the .8.1.7 entry. So its Mono is that reading, not the Total copied
                // on the previous line.
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                //B5
                counter = new Counter(CounterType.RectoVerso4_B5);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //B-Letter
                counter = new Counter(CounterType.RectoVerso4_BLetter);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                //Statement
                counter = new Counter(CounterType.RectoVerso4_Statement);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);

                // Returning here stops the fallback layout below from also running and adding a
                // second set of size counters from shifted indexes.
                return;
            }

            //Letter
            counter = new Counter(CounterType.RectoVerso4_Letter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //NPA
            counter = new Counter(CounterType.RectoVerso4_NPA);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //A3
            counter = new Counter(CounterType.RectoVerso4_A3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Ledger
            counter = new Counter(CounterType.RectoVerso4_Ledger);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //B5
            counter = new Counter(CounterType.RectoVerso4_B5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //B-Letter
            counter = new Counter(CounterType.RectoVerso4_BLetter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Statement
            counter = new Counter(CounterType.RectoVerso4_Statement);
            // Index 7 here is the same entry that B4 reads in the longer layout. In this layout it
            // is recorded as Statement.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
