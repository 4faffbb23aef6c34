/*
 * Reads page and sheet counters and maintenance-supply levels for one network printer over SNMP,
 * bound to the PrinterDevice passed to the constructor. LoadCountersList queries fixed OIDs and
 * hands each Counter to Statistic.AddCounter. LoadSuppliesList fetches one maintenance string,
 * turns it into a byte list, lets PrivateMibInfoMaintenance parse it, and passes selected supplies
 * to Statistic.AddSupply. Both methods depend on _printerDevice having been set by the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class HLL6250DN: BrotherStatistics
    {
        public HLL6250DN(PrinterDevice printerDevice)
        {
            // Stores the device in the inherited field that every SNMP query and Statistic call
            // below reads.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Counters are built and registered in this fixed order. Copy counters also set Mono equal
        /// to Total, while the other counters leave Mono untouched.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopiedPage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopiedPageLarge);//.5.5.52.21.1.3.2
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice,c);

            c = new Counter(CounterType.PrintLargePage);
            // PrintLargePage is the sum of two neighbouring OIDs, columns .3 and .4 of the same
            // row. For example, 120 + 30 gives a Total of 150.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice)
                              + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopiedSheetsLarge);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintedPage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyPage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintedSheets);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Sheets);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrinterMisc);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // The maintenance reply comes back as a single string, which is either already a hex
            // dump or a run of raw characters.
            String brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // An empty or whitespace-only reply makes the base class's supply loading run instead,
            // and nothing below executes.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                String[] brSupplyList = null;

                // A reply containing ' ff' or '-ff' is taken as an existing hex dump. Otherwise
                // the characters become bytes through code page 28591, one byte per character, and
                // BitConverter renders them as uppercase 'XX-XX-...' text.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    // A 0x20 byte right after the pairs 01-04, 01-03 or 01-02 is turned into 00,
                    // and the longest pattern goes first. For 01-04-20-20-20, applying 01-04-20
                    // first would give 01-04-00-20-20 and leave the later 20s in place.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }
                // Splitting on hyphens handles the dump form. A single resulting piece means the
                // reply used spaces, as in 'FF 01 02', so the text is split on spaces instead.
                brSupplyList = brInfoMaintenance.Trim().Split('-');
                if (brSupplyList.Length == 1)
                {
                    brSupplyList = brInfoMaintenance.Trim().Split(' ');
                }

                List<byte> byteArray = new List<byte>();
                foreach (var value in brSupplyList)
                {
                    // Every token must be a hex byte. Any other token, including an empty one from
                    // doubled separators, makes byte.Parse throw, and the empty catch below
                    // absorbs that without adding any supply.
                    byteArray.Add(byte.Parse(value, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(byteArray);
                privateMibInfoMaintenance.DoParser();

                foreach (Supply supply in privateMibInfoMaintenance.SuppliesList)
                {
                    // Only these supplies are reported: drums, toners, entries described exactly
                    // as 'fuser' or 'laser' in any case, and entries containing 'pf kit'. Every
                    // other parsed supply is dropped.
                    if (supply.Type == SupplyType.Drum || supply.Type == SupplyType.Toner || supply.Description.ToLower().Equals("fuser") ||
                        supply.Description.ToLower().Contains("pf kit") || supply.Description.ToLower().Equals("laser"))
                    {
                        Statistic.AddSupply(_printerDevice, supply);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
