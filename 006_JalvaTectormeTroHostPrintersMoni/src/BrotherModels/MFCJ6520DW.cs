/*
 * Reads page counters for a model that reports separate mono and color figures. It also replaces
 * the generic colorant supplies with ink entries parsed from a maintenance byte string.
 * LoadCountersList reads fixed OIDs for device, print, copy, scan and duplex totals. It then walks
 * an indexed table whose column 2 holds numeric codes and column 3 holds counts, mapping each code
 * to a counter type. For table counters, the IsColor value in effect at that moment decides
 * whether Mono mirrors Total. LoadSuppliesList writes the raw and hex forms of the maintenance
 * string to _trace.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class MFCJ6520DW : BrotherStatistics
    {
        private Host.Business.Tracer.TraceHelper _trace;

        public MFCJ6520DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // The trace helper is keyed to the device's AddressName, so that property is read as
            // soon as the object is built.
            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", _printerDevice.AddressName);
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.PagesPerDevice);						
            // Only Total is set on the device-wide counter; Mono and Color stay as the Counter
            // constructor leaves them.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            
            counter = new Counter(CounterType.PagesPrintMono);
            // The 52.21 column-3 values come in triples of Total, Mono and Color: indices 1, 3, 2
            // here, then 4, 6, 5 for copy and 7, 9, 8 for duplex.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PagesCopyMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scanner);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);//ADF
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);//Ship
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);//Glass
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PagesPrintDuplexMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PagesPrint);
            // Here Total is derived rather than read. Indices 1 (mono) and 2 (color) of the 52.1
            // column-3 table are summed, so 1200 mono and 300 color give 1500. PagesCopy below
            // does the same with indices 3 and 4.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PagesCopy);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.4", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.3", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);                                    

            // i counts up until column 2 at index i replies empty, so afterwards indices 1 to i-1
            // are populated; with three rows, i stops at 4. j receives each parsed code.
            int i = 0;
            int j = 0;

            do
            {
                i = i + 1;
                             
            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2."+i.ToString(), _printerDevice).ToString()));
            
            // The fixed reads of indices 1 to 4 above do not exclude those indices from this walk,
            // so a row whose code is listed below is also counted under that case's type.
            for (int c = 1; c < i; c++)
            {
                // Codes that fail TryParse are skipped, and numeric codes with no matching case
                // add nothing.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + c.ToString(), _printerDevice).ToString(), out j))
                {
                    // Each case reads column 3 at the same index c, sets Mono = Total only when
                    // the device is not color, and registers the counter. Several codes share one
                    // type, such as 26, 893 and 894 for PagesPrintReport.
                    switch (j)
                    {
                        case 999:
                            counter = new Counter(CounterType.PagesPrintFax);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            counter = new Counter(CounterType.PagesPrintReport);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        // Code 898 gets its own PagesPrintList counter instead of being grouped
                        // with the report codes.
                        case 898:
                            counter = new Counter(CounterType.PagesPrintList);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25:
                        case 910:
                            counter = new Counter(CounterType.PagesCopyCollated);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 46:
                            counter = new Counter(CounterType.PagesPrintSorted);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 100:
                        case 45:
                        case 899:
                            counter = new Counter(CounterType.PagesPrintCollated);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890:
                            counter = new Counter(CounterType.PagesPrintDuplex);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 891:
                            counter = new Counter(CounterType.PagesPrintDuplex1Side);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 892:
                        case 2:
                            counter = new Counter(CounterType.PagesPrint1Side);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 909:
                        case 3:
                            counter = new Counter(CounterType.PagesCopy1Side);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.PagesCopyDuplex1Side);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903:
                            counter = new Counter(CounterType.PagesCopyDuplex);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + c.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }

                            Statistic.AddCounter(_printerDevice, counter);
                            break;                      
                    }
                }
            }
        }        

        /// <summary>
        /// Builds the supply list in three stages. It loads the base loader's generic entries,
        /// keeps only those whose ColorantValue is "NoApply", and then adds ink entries parsed from
        /// the maintenance string.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // carga supplies genericos
            base.LoadSuppliesList();

            // Starts empty and is replaced by the parser's list; it is left unused if the reply is
            // blank.
            List<Supply> supplies = new List<Supply>();

            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // Logs the raw reply before any check, so a blank or unparsable value still appears in
            // the trace.
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);

            // A blank or whitespace-only reply skips parsing: the base loader runs again and the
            // method returns before the NoApply filter.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] bytes = null;

                // The reply is always treated as raw characters. ISO-8859-1 gives one byte per
                // character, and BitConverter.ToString writes the bytes as pairs such as 01-04-1A.
                string brInfoMaintenanceIso = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(brInfoMaintenance.Trim()));

                _trace.Write("brInfoMaintenanceIso = " + brInfoMaintenanceIso);

                bytes = brInfoMaintenanceIso.Trim().Split('-');

                // Splitting on spaces is the fallback when the dash split yields a single piece.
                if (bytes.Length == 1)
                    bytes = brInfoMaintenanceIso.Trim().Split(' ');
                                
                List<byte> byteInfoMaintenance = new List<byte>();

                foreach (var s in bytes)
                {
                    // Each piece is parsed as a hex byte. Any failure here or in DoParser is
                    // rethrown as a plain Exception carrying the raw reply, the message and the
                    // stack trace.
                    byteInfoMaintenance.Add(byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
                }

                // PrivateMibInfoMaintenance receives the byte list, and after DoParser its
                // SuppliesList holds the supplies read from it.
                PrivateMibInfoMaintenance p = new PrivateMibInfoMaintenance(byteInfoMaintenance);
                p.DoParser();

                supplies = p.SuppliesList;
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }

            // Removals go to a copy, so the original list can be enumerated without changing under
            // foreach. The copy, holding only entries whose ColorantValue is exactly "NoApply",
            // then replaces the device's list.
            List<Supply> suppliesList = new List<Supply>(_printerDevice.SuppliesList);

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.ColorantValue != "NoApply")
                {
                    suppliesList.Remove(s);
                }
            }

            _printerDevice.SuppliesList = suppliesList;
                                    
            foreach (Supply s in supplies)
            {
                // Only parsed entries of Undefined type are kept. Each becomes an Ink supply with
                // Level -3 and a description built from its colorant, so ColorantValue Cyan gives
                // "Cyan Ink". Parsed entries of any other type are dropped.
                if (s.Type == SupplyType.Undefined)
                {
                    s.Type = SupplyType.Ink;
                    s.Level = -3;
                    s.Description = s.ColorantValue + " Ink";
                    _printerDevice.SuppliesList.Add(s);
                }
            }
        }        
    }
}
