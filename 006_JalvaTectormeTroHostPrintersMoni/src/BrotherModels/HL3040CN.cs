/*
 * Reads page counters and supply entries for one printer through SnmpHelper queries against fixed
 * OIDs and OIDGeneral, and records each counter with Statistic.AddCounter. The constructor has to
 * run first, because it stores the device that every query targets and opens a trace named after
 * that device's address. LoadCountersList adds fixed counters first. It then adds a TotalPrinted
 * counter whose colour and mono split comes from a hex-encoded status string. Last, it walks an
 * indexed table of typed counters. LoadSuppliesList turns a maintenance string into bytes for
 * PrivateMibInfoMaintenance, or hands over to the base class when that string is blank, and then
 * drops supplies whose description contains "unit".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Model-specific statistics class that overrides both counter loading and supply loading; both
    /// overrides read the device that was passed to the constructor.
    /// </summary>
    public class HL3040CN : BrotherStatistics
    {
        #region Global
        /// <summary>
        /// Trace that both overrides write to, logging raw and derived values; each object gets its
        /// own instance, tied to the device's address.
        /// </summary>
        private Host.Business.Tracer.TraceHelper _trace;
        #endregion
        #region Constructor
        /// <summary>
        /// Sets _printerDevice before building the trace, because the trace constructor reads
        /// AddressName from it; both load methods also depend on this field being set.
        /// </summary>
        public HL3040CN(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", _printerDevice.AddressName);
        }
        #endregion

        public override void LoadCountersList()
        {

            // The all-pages counter gets only a total, read from OIDGeneral, with no mono or
            // colour split.
            var counter = new Counter(CounterType.TotalAllPages) { Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalBW)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice)
            };
            // Mono starts equal to the total, and colour is subtracted only when it is above zero.
            // Example: total 500 and colour 120 give mono 380, while total 500 and colour 0 leave
            // mono at 500.
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            if (counter.Color > 0)
            {
                counter.Mono = counter.Total - counter.Color;
            }
            Statistic.AddCounter(_printerDevice, counter);

            // The colour total is the sum of three separate OID readings, added one after another
            // into Total.
            counter = new Counter(CounterType.TotalColor)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice)
            };
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The duplex total is a single reading with no colour or mono split.
            counter = new Counter(CounterType.TotalDuplex)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalPrinted);
            // Raw status string from the device; it is logged as read and then converted to hex
            // below.
            string hexInfo = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();
            _trace.Write("Hex Value: " + hexInfo);
            // Each character of the trimmed string becomes one ISO-8859-1 byte, and
            // BitConverter.ToString writes the bytes as hex pairs joined by hyphens. For example,
            // the characters "AB" become "41-42". Trimming first drops leading and trailing
            // whitespace bytes.
            string hexIso = BitConverter.ToString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(hexInfo.Trim()));
            _trace.Write("Hex Value: " + hexIso);
            // Total is read here, before the hex items are walked, because each matching item
            // derives its counterpart as Total minus the reported value.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Records whether colour or mono was the last value supplied by the hex data, so the
            // fallback below knows which side to recompute; it stays null when no item matches.
            BrotherHexId? reportedId = null;
            if (!string.IsNullOrEmpty(hexInfo))
            {
                //Pode ser separado por espaço ou por hífen
                var resultList = BrotherHexInfo.Split(hexIso, ' ', 7);
                // If the space split yields fewer than two items, the text is split again on
                // hyphens, which is the separator BitConverter.ToString produces.
                if (resultList.Count < 2)
                {
                    resultList = BrotherHexInfo.Split(hexIso, '-', 7);
                }
                // Items other than TotalColor and TotalMono are ignored. If both kinds appear, the
                // later one sets reportedId and its derived value overwrites the earlier result.
                foreach (var item in resultList)
                {
                    
                    if (item.Id == BrotherHexId.TotalColor)
                    {
                        counter.Color = item.Value;
                        _trace.Write("Color value: " + counter.Color.ToString());
                        // Example: a total of 1000 and a reported colour of 300 give mono 700.
                        counter.Mono = counter.Total - counter.Color;
                        reportedId = item.Id;
                    }
                    else if (item.Id == BrotherHexId.TotalMono)
                    {
                        counter.Mono = item.Value;
                        _trace.Write("Mono value: " + counter.Mono.ToString());
                        // Example: a total of 1000 and a reported mono of 850 give colour 150.
                        counter.Color = counter.Total - counter.Mono;
                        reportedId = item.Id;
                    }
                }
            }
            // A total of zero or less falls back to a second OID, and the counterpart of the
            // reported colour or mono value is derived again from it.
            if (counter.Total <= 0)
            {
                //Volta com valor antigo
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1", _printerDevice);
                // When reportedId is null, neither branch runs, so mono and colour keep the values
                // they had before the fallback.
                if (reportedId == BrotherHexId.TotalColor)
                    counter.Mono = counter.Total - counter.Color;
                else if (reportedId == BrotherHexId.TotalMono)
                    counter.Color = counter.Total - counter.Mono;
            }
            // For a device that is not flagged as colour, mono is set to the full total,
            // overriding any value taken from the hex data; Color keeps its earlier value.
            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
                _trace.Write("Is color value: " + counter.Mono.ToString());
            }
            _trace.Write("ADD count ");
            _trace.Write("Mono value: " + counter.Mono.ToString());
            _trace.Write("Color value: " + counter.Color.ToString());
            _trace.Write("Total value: " + counter.Total.ToString());
            // The TotalPrinted counter is added once, after all of the adjustments above.
            Statistic.AddCounter(_printerDevice, counter);

            //**********************************
            //iNFORMAÇÕEA SOBRE CONTADOR DE TOTAIS
            //**********************************
            int index = 0;
            //Gerência total de páginas impressas
            do
            {
                // Probes the type entries .52.1.1.2.1, .2, and so on until one returns an empty
                // string, which leaves index one past the last entry that answered. Example:
                // entries 1 to 3 answer and entry 4 is empty, so index ends at 4 and the loop
                // below visits 1 to 3. If entry 1 is empty, index ends at 1 and the loop does not
                // run.
                index++;
            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + index.ToString(), _printerDevice).ToString()));

            for (var i = 1; i < index; i++)
            {
                int typeId = 0;
                // Each entry's type text is parsed as an integer, and entries that are not numeric
                // are skipped. The matching value is read from the .52.1.1.3 entry with the same
                // index i.
                if (int.TryParse(SnmpHelper.GetResponse(
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." +
                     i.ToString(), _printerDevice).ToString(), out typeId))
                {
                    // Each recognised type id creates a new Counter of its mapped CounterType, and
                    // several ids can map to the same type; ids not listed add nothing. In every
                    // case, a device not flagged as colour gets Mono equal to Total, while colour
                    // devices get no mono value here.
                    switch (typeId)
                    {
                        case 999:
                            // Type 999 maps to TotalServiceU26.
                            counter = new Counter(CounterType.TotalServiceU26)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        //Copiadora Service-allSize -> TotalCopy
                        case 26:
                        case 893:
                        case 894:
                            // Types 26, 893 and 894 all map to TotalCopy, so a device that reports
                            // more than one of these ids adds several TotalCopy counters.
                            counter = new Counter(CounterType.TotalCopy)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        //cópias em cores do rede
                        case 898:
                            // Type 898 has a counter type of its own in this class.
                            counter = new Counter(CounterType.CC_ImpressaoCorLanOuWifiVerso)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Impressão Colorida
                        case 27:
                            counter = new Counter(CounterType.TotalPrintC)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);


                            break;

                        //Print Allsize
                        case 25:
                        case 910:
                            // Types 25 and 910 both map to TotalPrintBW.
                            counter = new Counter(CounterType.TotalPrintBW)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                        //Print Duplex
                        case 46:
                            counter = new Counter(CounterType.TotalPrintDuplex)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Printer Print duplex Color
                        case 45:
                        case 100:
                        case 899:
                            // Types 45, 100 and 899 all map to TotalPrintDuplexColor.
                            counter = new Counter(CounterType.TotalPrintDuplexColor)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);


                            break;

                        //cópias em preto e branco do rede - Duplex LAN or WiFi Quality
                        case 890:
                            counter = new Counter(CounterType.TotalPrintQLanWifiBW)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //cópias em preto e branco do rede - Duplex LAN or WiFi L2
                        case 891:
                            counter = new Counter(CounterType.TotalDuplexLanWifiBlackWhite)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Copiadora L1 
                        case 2:
                        case 892:
                            // Types 2 and 892 map to TotalCopyL1. Below, 3 and 909 map to
                            // TotalCopyColorL1, and 1 and 895 map to TotalCopyMonoL1.
                            counter = new Counter(CounterType.TotalCopyL1)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Copiadora Cor L1 - TotalCopyColorL1
                        case 3:
                        case 909:
                            counter = new Counter(CounterType.TotalCopyColorL1)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Copiadora Mono L1
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.TotalCopyMonoL1)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        //Duplex Collor L1 or WiFi Low Quality
                        case 903:
                            // Type 903 is the last mapped id; any other id leaves the switch
                            // without adding a counter.
                            counter = new Counter(CounterType.TotalDuplexCollorL1OrWifiLowQuality)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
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

        public override void LoadSuppliesList()
        {
            #region 3040
            // This maintenance string drives the whole supplies list. A blank or whitespace-only
            // value hands the work to the base implementation and returns before any parsing.
            string oidMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            _trace.Write("brInfoMaintenance = " + oidMaintenance);
            if (oidMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] infoMaintenanceBytesList = null;
                // Rebuilds the raw bytes in three steps: each character becomes one ISO-8859-1
                // byte, the bytes are written as hyphen-joined hex, and the pieces are split and
                // parsed back. Example: the characters "AB" give "41-42", which parses back to the
                // bytes 0x41 and 0x42.
                string strToStringHex = BitConverter.ToString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(oidMaintenance.Trim()));
                _trace.Write("brInfoMaintenanceIso = " + strToStringHex);
                infoMaintenanceBytesList = strToStringHex.Trim().Split(new char[] { '-' });
                // A single piece after the hyphen split means there was one byte or no hyphens, so
                // the text is split again on spaces.
                if(infoMaintenanceBytesList.Length == 1)
                {
                    infoMaintenanceBytesList = strToStringHex.Trim().Split(new char[] { ' ' });
                }
                List<byte> binaryInfo = new List<byte>();
                foreach (string oneByte in infoMaintenanceBytesList)
                {
                    // Each piece must be a hex number that fits in one byte; otherwise byte.Parse
                    // throws and the catch below handles it.
                    binaryInfo.Add(byte.Parse(oneByte, System.Globalization.NumberStyles.HexNumber));
                }
                // DoParser must run before SuppliesList is read; the parser's list then replaces
                // the device's list.
                PrivateMibInfoMaintenance mibInfoMaintenance = new PrivateMibInfoMaintenance(binaryInfo);
                mibInfoMaintenance.DoParser();
                _printerDevice.SuppliesList = mibInfoMaintenance.SuppliesList;
            }
            catch (Exception excep)
            {
                // Any failure during conversion or parsing is rethrown as a new exception that
                // carries the raw string, the original message and its stack trace; the device's
                // list is not replaced in that case.
                throw new Exception("brInfoMaintenance = " + oidMaintenance + "\r\n" + "Falha ao realizar parser do info maintenance: " + excep.Message + " Stack trace: " + excep.StackTrace);
            }
            // Entries are removed from a copy, so the original list can be enumerated without
            // being changed during the loop.
            List<Supply> finalList = new List<Supply>(_printerDevice.SuppliesList);
            foreach (var item in _printerDevice.SuppliesList)
            {
                _trace.Write("Suplidescription:  " + item.Description + "  Status: " + item.StatusRemain);
                // The match is case-insensitive and works on substrings, so any description that
                // contains "unit" anywhere is dropped. Every entry is logged first, including
                // those that get dropped.
                if (item.Description.ToLower().IndexOf("unit") > -1)
                {
                    finalList.Remove(item);
                }
            }
            _printerDevice.SuppliesList = finalList;
            #endregion
        }
    }
}
