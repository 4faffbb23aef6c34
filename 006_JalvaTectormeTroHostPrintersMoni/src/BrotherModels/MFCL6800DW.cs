/*
 * Reads a printer's maintenance data and counters over SNMP and turns them into the device's
 * supplies list and a set of Counter records. LoadSuppliesList fetches one maintenance value and
 * rewrites it, when needed, into dash-separated hex. It parses the bytes with
 * PrivateMibInfoMaintenance and then drops a few entries from the result. When the value is blank
 * it hands the work to the base class. LoadCountersList reads fixed counter OIDs, then walks a jam
 * table row by row, mapping each row's numeric type code to a CounterType. Both methods read and
 * write the inherited _printerDevice field, and LoadSuppliesList logs through the _trace helper
 * built in the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFCL6800DW : BrotherStatistics
    {
        /// <summary>
        /// Trace writer for this device; used only by LoadSuppliesList, to log the maintenance
        /// value before and after conversion.
        /// </summary>
        private TraceHelper _trace;

        /// <summary>
        /// printerDevice must not be null, because its AddressName is read to build the trace
        /// helper before the device is stored. Trace lines are tagged with the category
        /// "Monitoration" and that address name.
        /// </summary>
        public MFCL6800DW(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            // The inherited field set here is the device that every SNMP call below queries and
            // whose lists and counters are filled.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Replaces the device's supplies list with entries parsed from one maintenance value. Any
        /// failure after the blank check is rethrown as a single Exception carrying the raw value.
        /// </summary>
        public override void LoadSuppliesList()
        {
            /*
                1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0 - brInfoMaintenance
            */
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", this._printerDevice).ToString();
            // The raw reply is logged before any conversion, so the trace shows exactly what the
            // device returned even if parsing fails later.
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);
            // A blank or whitespace-only reply means there is no maintenance data to parse. The
            // base class then builds the list, and nothing below runs.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] hexList = null;

                // The test is case-insensitive and looks for an "ff" pair that follows a space or
                // a dash, which marks a reply already written as hex text. Any other reply is
                // taken as raw bytes delivered as characters and is converted first.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))//formato/ordem incorreto
                {
                    // ISO-8859-1 maps each character from 0 to 255 to one byte of the same value.
                    // BitConverter.ToString then writes the bytes as upper-case hex pairs joined
                    // by dashes, so characters 0x01 0x04 0x20 become "01-04-20". Trim runs before
                    // the conversion, so whitespace characters at either end, including 0x20
                    // bytes, are dropped.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(brInfoMaintenance.Trim()));
                    _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);
                    // Rewrites 0x20 bytes that directly follow the 01-04, 01-03 and 01-02
                    // sequences as 0x00, up to three, two and one bytes respectively. Longer
                    // patterns must be replaced first. Replacing "01-04-20" first would turn
                    // "01-04-20-20-20" into "01-04-00-20-20", which the longer patterns no longer
                    // match.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }
                //brInfoMaintenance02 = 01-04-00-00-00-00-00-00-80-00-02-03-00-00-FF-01-04-00-00-00-00-00-00-80-00-02-03-01-00-FF-01-04-00-00-00-00-00-00-80-00-02-03-02-00-FF-F3-01-01-FF-00-00-05
                hexList = brInfoMaintenance.Trim().Split('-');

                // A dash split leaves a single piece when the text uses spaces, as in "01 04 00".
                // The text is then split on spaces instead, which here gives three pieces.
                if (hexList.Length == 1)
                {
                    hexList = brInfoMaintenance.Trim().Split(' ');
                }

                List<byte> byteList = new List<byte>();

                foreach (string hex in hexList)
                {
                    // Each piece must be hex no greater than FF. An empty piece, which doubled
                    // separators produce, a non-hex piece or a value such as "100" makes
                    // byte.Parse throw, and the catch below rewraps that exception.
                    byteList.Add(byte.Parse(hex, System.Globalization.NumberStyles.HexNumber));
                }

                // How the bytes are read is up to PrivateMibInfoMaintenance; this method only uses
                // its SuppliesList after DoParser. That list is then assigned to the device in
                // place of the previous one.
                var pmim = new PrivateMibInfoMaintenance(byteList);
                pmim.DoParser();

                _printerDevice.SuppliesList = pmim.SuppliesList;


                // Each of these three loops removes only the first supply whose lower-cased
                // description contains its search text: "fuser unit", then "laser unit", then
                // "ink". The break right after Remove is required, because moving on in a foreach
                // over a List that has just been changed throws InvalidOperationException.
                foreach (var supply in _printerDevice.SuppliesList)
                {
                    if (supply.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(supply);
                        break;
                    }
                }

                foreach (var supply in _printerDevice.SuppliesList)
                {
                    if (supply.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(supply);
                        break;
                    }
                }

                // "ink" is a plain substring test, so it matches any description containing those
                // three letters anywhere.
                foreach (var supply in _printerDevice.SuppliesList)
                {
                    if (supply.Description.ToLower().IndexOf("ink") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(supply);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The new message carries the raw (or already converted) maintenance string, the
                // original message and its stack trace as text. The original exception is not
                // attached as an inner exception.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each counter is created, filled from SNMP and passed to Statistic.AddCounter before the
        /// same variable is reused for the next one. The fixed counters are added first, then one
        /// counter per recognised jam-table row.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;

            counter = new Counter(CounterType.PagesPrintedTotal);
            // OIDGeneral is supplied by the base class.
            counter.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.SheetsTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            // Rows 1 to 4 of this counter table feed single-value counters, and each of those also
            // copies Total into Mono.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PaperDelivered);
            // PaperDelivered is the sum of rows 5 to 8 of the same table. For example, replies of
            // 100, 20, 0 and 5 give 125. Its Mono is left unset here.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanTotal);
            // ScanTotal sums rows 1 to 3 of a separate table; replies of 10, 0 and 4 give 14.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.MonoPrintedTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorPrintedTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.BlackCopiesTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Paper jam
            int paperDeliveredLines = 0;
            int codeType = 0;
            // Finds the first empty row of the jam table. The count starts at 1 and stops at the
            // first index whose type column (.2) replies with an empty string. If rows 1 to 3
            // reply and row 4 is empty, paperDeliveredLines ends at 4 and the for loop visits rows
            // 1, 2 and 3. If row 1 is already empty, no row is visited, and rows after a gap are
            // never read.
            do
            {
                paperDeliveredLines++;
            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + paperDeliveredLines.ToString(), _printerDevice).ToString()));

            for (int paperDeliveredLinesCont = 1; paperDeliveredLinesCont < paperDeliveredLines; paperDeliveredLinesCont++)
            {
                // The type column of each row is requested again and must parse as an integer; a
                // non-numeric reply skips the row. Every case below reads the row's count from the
                // .3 column at the same index.
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + paperDeliveredLinesCont.ToString(), _printerDevice).ToString(), out codeType))
                {
                    // Several codes can share one CounterType, and any code not listed adds no
                    // counter. If two rows map to the same CounterType, AddCounter is called once
                    // for each of them.
                    switch (codeType)
                    {
                        case 999:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.OtherJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            // For a device not flagged as color, the jam count is also stored as
                            // Mono; for a color device Mono is left unset. Every case below
                            // repeats this rule.
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 26:
                        case 893:
                        case 894:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Paper2Feeder);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 898:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Paper4Feeder);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 27:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Paper3Feeder);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 25:
                        case 910:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperInputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 46:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperTrayJams);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;


                        case 45:
                        case 100:
                        case 899:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperOutputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 890:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.Jam);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 891:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.MisfeedJam);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 2:
                        case 892:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.MultipageJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 3:
                        case 909:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.InputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 1:
                        case 895:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.PaperJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case 903:
                            //Brother não possui histórico de erros, por este motivo a leitura do erro é pelo contador
                            counter = new Counter(CounterType.OutputJam);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + paperDeliveredLinesCont.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) counter.Mono = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }
        }
    }
}
