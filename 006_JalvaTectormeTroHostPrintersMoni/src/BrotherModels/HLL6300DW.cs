/*
 * Collects counters and supply data for one printer over SNMP and logs the raw maintenance reply
 * through a TraceHelper. LoadCountersList reads a few fixed OIDs and then walks an indexed table.
 * It probes column .2 until a reply comes back empty, which gives the row count, and maps each
 * row's integer code to a CounterType whose value comes from column .3 of the same row.
 * LoadSuppliesList decodes the maintenance string into bytes, parses it with
 * PrivateMibInfoMaintenance, removes some entries, and assigns the result straight to
 * _printerDevice.SuppliesList instead of going through Statistic. Parse failures are rethrown with
 * the maintenance text attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class HLL6300DW : BrotherStatistics
    {
        /// <summary>
        /// Trace sink created in the constructor, keyed by the 'Monitoration' category and the
        /// device's AddressName. Only LoadSuppliesList writes to it.
        /// </summary>
        private TraceHelper _trace;
        public HLL6300DW(PrinterDevice printerDevice)
        {
            // AddressName is read before _printerDevice is assigned, so a null device fails here
            // at construction.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);

            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopiedPageLarge);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // PrintPage sums three consecutive OIDs ending .1, .2 and .3. For example, 500 + 20 +
            // 0 gives 520.
            c = new Counter(CounterType.PrintPage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopiedPage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // Sums columns .3 and .4 and copies the sum into Mono whatever IsColor says.
            c = new Counter(CounterType.PrintLargePage);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // x counts upward from 1 until the column .2 query for x returns empty text. The body
            // runs before the test, so index 0 is never probed. If rows 1 to 3 answer and row 4 is
            // empty, x ends at 4 and the loop below visits 1, 2 and 3. If row 1 is already empty,
            // no table counters are added.
            int x = 0;
            int value = 0;
            do
            {
                x++;
            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + x.ToString(), _printerDevice).ToString()));
            // Each row's code is fetched a second time here. Rows whose reply does not parse as an
            // integer are skipped.
            for (int i = 1; i < x; i++)
            {
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), _printerDevice).ToString(), out value))
                {
                    // The row code picks the CounterType, and several codes share one type. Each
                    // matching row calls AddCounter on its own, so a device reporting both 26 and
                    // 893 produces two PrintSheets calls. Unlisted codes reach default and add
                    // nothing.
                    switch (value)
                    {
                        case 999:
                            c = new Counter(CounterType.Jams);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            // Mono mirrors Total only when the device is not colour. For colour
                            // devices this code leaves Mono as the new Counter had it.
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            c = new Counter(CounterType.PrintSheets);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 898:
                            c = new Counter(CounterType.CopiedSheetsLarge);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 27:
                            c = new Counter(CounterType.CopiedSheets);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 25:
                        case 910:
                            c = new Counter(CounterType.Sheets);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 46:
                            c = new Counter(CounterType.PageCopiesBlack);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            c = new Counter(CounterType.CopyPage);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 890:
                            c = new Counter(CounterType.PrintSheetsBlack);
                            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 891:
                            c = new Counter(CounterType.PrintPageBlack);
                            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 2:
                        case 892:
                            c = new Counter(CounterType.PrintPageLarge);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 3:
                        case 909:
                            c = new Counter(CounterType.PrintedPage);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 1:
                        case 895:
                            c = new Counter(CounterType.PrintedLargePage);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 903:
                            c = new Counter(CounterType.PrintPageBlackLarge);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                                c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public override void LoadSuppliesList()
        {
            // The raw reply is traced before any processing, so it stays visible even when parsing
            // later fails.
            String brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);

            // A whitespace-only reply defers to the base implementation and returns before any
            // parsing or second trace.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                String[] brSupplyList = null;

                // When no ' ff' or '-ff' appears, the text is treated as raw characters and
                // converted to a hyphenated hex dump.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    // This second trace shows the hex dump before the 0x20 replacements. Together
                    // with the first trace, it gives both forms of the reply.
                    _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);
                    
                    // Longest patterns go first so that a run such as 01-04-20-20-20 becomes
                    // 01-04-00-00-00 as a whole. Shorter patterns only catch the shorter runs.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                // The hex dump splits on hyphens. A single piece means the reply was
                // space-separated, so it is split again on spaces.
                brSupplyList = brInfoMaintenance.Trim().Split('-');
                if (brSupplyList.Length == 1)
                {
                    brSupplyList = brInfoMaintenance.Trim().Split(' ');
                }

                List<byte> byteArray = new List<byte>();
                foreach (var value in brSupplyList)
                {
                    // A token that is not a hex byte makes byte.Parse throw, and the catch below
                    // rethrows that failure.
                    byteArray.Add(byte.Parse(value, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(byteArray);
                privateMibInfoMaintenance.DoParser();

                // The parsed list is copied into the device first. The loops below then enumerate
                // that copy while removing from the parser's own list, because removing from a
                // List while enumerating it would throw InvalidOperationException.
                _printerDevice.SuppliesList = new List<Supply>(privateMibInfoMaintenance.SuppliesList);

                // Only the first supply whose description contains 'fuser unit', in any case, is
                // removed; the break stops after one match.
                foreach (Supply supply in _printerDevice.SuppliesList)
                {
                    if (supply.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        privateMibInfoMaintenance.SuppliesList.Remove(supply);
                        break;
                    }
                }

                // The same rule applies to the first 'laser unit' entry.
                foreach (Supply supply in _printerDevice.SuppliesList)
                {
                    if (supply.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        privateMibInfoMaintenance.SuppliesList.Remove(supply);
                        break;
                    }
                }
                // There is no break here, so every entry whose description contains 'ink' in any
                // case is removed from the parser's list.
                foreach (Supply supply in _printerDevice.SuppliesList)
                {
                    if (supply.Description.ToLower().IndexOf("ink") > -1)
                    {
                        privateMibInfoMaintenance.SuppliesList.Remove(supply);
                    }
                }

                // The temporary copy is replaced by the filtered list, so the device ends up
                // holding the parser's own list object.
                _printerDevice.SuppliesList = privateMibInfoMaintenance.SuppliesList;
            }
            catch(Exception e)
            {
                // Any failure is rethrown as a plain Exception carrying three things: the current
                // brInfoMaintenance value, which is the hex form if conversion already ran, the
                // inner message, and the stack trace. The original exception is not attached as
                // InnerException.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + e.Message +" Stack trace: "+ e.StackTrace);
            }
        }
    }
}
