/*
 * Collects counters and supply data over SNMP for one model and stores the results on the
 * PrinterDevice given to the constructor. LoadCountersList reads fixed private OIDs into Copy,
 * Print, Fax and PRINT_FAX_COPY counters. It then walks a table of code/value rows and turns each
 * recognised code into another counter through Statistic.AddCounter. LoadSuppliesList reads one
 * maintenance string, turns it into bytes, hands them to PrivateMibInfoMaintenance for parsing,
 * and keeps the parsed supplies except those whose description names a unit or toner/ink. When
 * that string is blank, it defers to the BrotherStatistics implementation instead.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Relies on members inherited from BrotherStatistics: the _printerDevice field, the OIDGeneral
    /// OID and the base LoadSuppliesList fallback.
    /// </summary>
    internal class MFCL9550CDW : BrotherStatistics
    {
        /// <summary>
        /// The only place this class sets _printerDevice, so every later SNMP read queries this
        /// device and every result is written back onto it.
        /// </summary>
        public MFCL9550CDW(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Each counter is built from one or more SNMP integer reads and registered with
        /// Statistic.AddCounter against the same device, so one call adds one entry per block plus
        /// one entry per recognised table row.
        /// </summary>
        public override void LoadCountersList()
        {
            var counter = new Counter(CounterType.Copy)
            {
                Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            // Total, Color and Mono each come from their own OID, so nothing here forces Total to
            // equal Color plus Mono.
            counter = new Counter(CounterType.Print)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fax)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            // Reads the next three OIDs in the same .52.21.1.3 series as Total, Color and Mono for
            // the combined counter.
            counter = new Counter(CounterType.PRINT_FAX_COPY)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            #region DUPLEX
            // ilineDuplex first becomes the index of the first empty row. iDataDuplex holds the
            // code parsed from each row.
            int ilineDuplex = 0;
            int iDataDuplex = 0;
            // Probes .52.1.1.2.N for N = 1, 2, … until a response is null or empty. If rows 1 to 3
            // answer and row 4 is empty, the loop stops with ilineDuplex = 4. A gap in the table
            // ends the walk early.
            do
            {
                ilineDuplex++;
            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + ilineDuplex.ToString(), _printerDevice).ToString()));

            // Visits only the rows the probe found non-empty, so row N is fetched again here after
            // already being fetched during the probe.
            for (int i = 1; i < ilineDuplex; i++)
            {
                // The .2.N column holds a numeric code. A row whose code does not parse as an int
                // is skipped without adding a counter.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), _printerDevice).ToString(), out iDataDuplex))
                {
                    // Maps the code to a counter type, with several codes sharing one type. The
                    // count always comes from the same row's .3.N column. Codes not listed are
                    // ignored, and repeated codes add separate counters of the same type.
                    switch (iDataDuplex)
                    {
                        case 999:
                            counter = new Counter(CounterType.QTTY_DUPLEX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            // On a device not flagged as colour, Mono mirrors Total. On a colour
                            // device, Mono and Color are left as the new Counter sets them.
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            counter = new Counter(CounterType.QTTY_PRINT);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 898:
                            counter = new Counter(CounterType.ERROR_PRINT);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 27:
                            counter = new Counter(CounterType.QTTY_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25:
                        case 910:
                            counter = new Counter(CounterType.QTTY_COPY_SCAN_TO_PRINT);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 46:
                            counter = new Counter(CounterType.USER_FAX_RECEPETION);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            counter = new Counter(CounterType.ERROR_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890:
                            counter = new Counter(CounterType.QTTY_SCAN);

                            // Adds to the Total of a freshly created counter instead of assigning
                            // it, so the result depends on the Counter's starting Total.
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 891:
                            counter = new Counter(CounterType.QTTY_FAX);

                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 2:
                        case 892:
                            counter = new Counter(CounterType.ERROR_FAX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 3:
                        case 909:
                            counter = new Counter(CounterType.QTTY_COPY_SCAN_TO_FAX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.ERROR_FAX_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903:
                            counter = new Counter(CounterType.USER_COPY);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;
                            
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Replaces any existing supply list. The result comes either from parsing the maintenance
        /// string or, when that string is blank, from the base class.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Starts from an empty list so parsed supplies are not appended to entries left from
            // an earlier call.
            _printerDevice.SuppliesList = new List<JalvaTec.tormeTro.Host.Business.Supplies.Supply>();

            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // A blank or whitespace-only response skips parsing completely. The filtering at the
            // end of this method then never runs on the base class's results.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                // Assigned by one of the two Split calls below.
                string[] brInfoMaintenanceHex = null;

                // A response that already contains " ff" or "-ff" (any case) is taken to be hex
                // text. Anything else is treated as raw characters to be turned into hex first.
                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    // Encodes the trimmed text with code page 28591 and formats the bytes as
                    // dash-separated hex pairs, for example "41-42" for the two characters "AB".
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    // Turns 20 bytes that follow 01-04 into 00. The longest pattern runs first:
                    // done the other way round, "01-04-20-20-20" would become "01-04-00-20-20" and
                    // the later 20s would stay.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00")
                        .Replace("01-04-20-20", "01-04-00-00")
                        .Replace("01-04-20", "01-04-00");

                    // Same rewrite after 01-03, again longest pattern first.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00")
                                            .Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                // Dash-separated text gives one token per byte. A single token means no dash was
                // present, so the code retries with spaces as the separator.
                brInfoMaintenanceHex = brInfoMaintenance.Trim().Split('-');

                if (brInfoMaintenanceHex.Length == 1)
                    brInfoMaintenanceHex = brInfoMaintenance.Trim().Split(' ');

                List<byte> ldata = new List<byte>();

                // Any token that is not one or two hex digits makes byte.Parse throw, and that
                // lands in the catch below.
                foreach (string brInfoMaintenanceHexByte in brInfoMaintenanceHex)
                    ldata.Add(byte.Parse(brInfoMaintenanceHexByte, System.Globalization.NumberStyles.HexNumber));

                // The parser builds its SuppliesList from these bytes only after DoParser runs, so
                // the two calls must stay in this order.
                PrivateMibInfoMaintenance lcPrivateMibInfoMaintenance = new PrivateMibInfoMaintenance(ldata);
                lcPrivateMibInfoMaintenance.DoParser();

                _printerDevice.SuppliesList.AddRange(lcPrivateMibInfoMaintenance.SuppliesList);
            }
            catch (Exception ex)
            {
                // Rethrows with the raw maintenance string, the inner message and the stack trace,
                // so the input that failed to parse appears in the error.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" + "Falha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }

            // Filtering works on a copy because items cannot be removed from the list being
            // enumerated. The copy ends up holding only the kept supplies.
            List<Supply> invalidSupplies = new List<Supply>(_printerDevice.SuppliesList);

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Case-insensitive substring match, so any description containing "unit", such as
                // a drum or belt unit, is dropped.
                if (item.Description.ToLower().IndexOf("unit") > -1)
                    invalidSupplies.Remove(item);

                if (item.Description.ToLower().IndexOf("toner/ink") > -1)
                    invalidSupplies.Remove(item);
            }
            // The list without unit and toner/ink entries replaces the parsed list on the device.
            _printerDevice.SuppliesList = invalidSupplies;
        }
    }
}
