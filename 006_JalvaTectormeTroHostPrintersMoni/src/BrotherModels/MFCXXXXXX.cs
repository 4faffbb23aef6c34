/*
 * Implements model-specific overrides of BrotherStatistics for four Brother devices. Each class
 * takes a PrinterDevice in its constructor, and most results are written back onto that device.
 * Supply data arrives as a maintenance reply from one SNMP OID. That reply is turned into a list
 * of byte values, parsed by PrivateMibInfoMaintenance.DoParser, and the resulting Supply list is
 * filtered or retyped per model; an empty reply falls back to the base loader instead. Counter
 * overrides either post-process the counters built by the base class or build counters directly
 * from SNMP reads through Statistic.AddCounter. Some classes also hard-code capability flags and
 * write raw replies to a per-device trace.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Overrides only supplies and counters; capability flags and firmware version come from
    /// BrotherStatistics.
    /// </summary>
    class MFC8520DN : BrotherStatistics
    {
        /// <summary>
        /// Stores the device in the inherited _printerDevice field, which every override below
        /// reads and writes; no SNMP request is made here.
        /// </summary>
        public MFC8520DN(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        /// <summary>
        /// Lets the base class fill CountersList, then sets Mono and Color to 0 on every Total
        /// counter, so only its Total figure carries a value.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = counter.Color = 0;
                }
            }
        }

        /// <summary>
        /// Reads the maintenance reply, normalises it into a byte list, parses it into supplies and
        /// drops unwanted entries. On any failure it throws a new Exception whose message carries
        /// the reply text plus the original message and stack trace, embedded as text rather than
        /// as InnerException.
        /// </summary>
        public override void LoadSuppliesList()
        {
            string Response = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // An empty or whitespace-only reply means there is no maintenance data, so the base
            // supply loader is used and nothing below runs.
            if (Response.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] brInfoMaintenance = null;
                // A reply that already contains "ff" after a space or dash, in any letter case
                // since it is lower-cased first, is treated as hex text and left as is. Any other
                // reply is treated as raw bytes held in a string.
                if (!Response.ToLower().Contains(" ff") && !Response.ToLower().Contains("-ff"))
                {
                    // Code page 28591 (ISO-8859-1) maps each char 0–255 to one byte of the same
                    // value. BitConverter.ToString then writes those bytes as dash-separated
                    // two-digit uppercase hex, so chars 0x01, 0x04, 0x20 become "01-04-20". Trim
                    // runs first, so whitespace chars at either end of the raw reply, 0x20
                    // included, are not converted.
                    Response = System.BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(Response.Trim()));
                    // Turns up to three 20 bytes that follow 01-04 into 00, longest pattern first.
                    // If "01-04-20" were replaced first, "01-04-20-20-20" would become
                    // "01-04-00-20-20" and the longer patterns could no longer match. Example:
                    // "01-04-20-20-07" becomes "01-04-00-00-07".
                    Response = Response.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    // Same rewrite for up to two 20 bytes after 01-03, and on the next line for
                    // one 20 byte after 01-02.
                    Response = Response.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    Response = Response.Replace("01-02-20", "01-02-00");
                }
                // Dash splitting covers the converted form. A reply without any dash yields a
                // single piece, so it is split on spaces instead; for example, "01 04 ff" gives
                // three tokens.
                brInfoMaintenance = Response.Trim().Split('-');
                if (brInfoMaintenance.Length == 1)
                {
                    brInfoMaintenance = Response.Trim().Split(' ');
                }
                List<byte> brBytesInfoMaintenance = new List<byte>();
                foreach (string s in brInfoMaintenance)
                {
                    // Each token must be one or two hex digits. An empty token (from doubled
                    // spaces) or a longer one makes byte.Parse throw, which lands in the catch
                    // below.
                    brBytesInfoMaintenance.Add(byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
                }
                // The parser fills its SuppliesList during DoParser, so that list is read only
                // after the call.
                PrivateMibInfoMaintenance priv = new PrivateMibInfoMaintenance(brBytesInfoMaintenance);
                priv.DoParser();
                // The device gets a separate copy. This lets the loops below enumerate the copy
                // while removing from priv.SuppliesList without invalidating the enumerator.
                _printerDevice.SuppliesList = new List<Supply>(priv.SuppliesList);
                // Removes only the first supply whose lower-cased description contains "fuser
                // unit", then stops.
                foreach (Supply suprF in _printerDevice.SuppliesList)
                    if (suprF.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        priv.SuppliesList.Remove(suprF);
                        break;
                    }
                // Likewise removes only the first "laser unit" entry.
                foreach (Supply suprL in _printerDevice.SuppliesList)
                    if (suprL.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        priv.SuppliesList.Remove(suprL);
                        break;
                    }
                // There is no break here: every supply whose description contains "ink" is
                // removed. This works because enumeration runs over the copy, not over the list
                // being changed.
                foreach (Supply suprK in _printerDevice.SuppliesList)
                    if (suprK.Description.ToLower().IndexOf("ink") > -1)
                        priv.SuppliesList.Remove(suprK);

                // Replaces the copy with the filtered parser list, so the device ends up with the
                // parser's entries minus those removed above.
                _printerDevice.SuppliesList = priv.SuppliesList;
            }
            catch (Exception ex)
            {
                // Response holds whichever form it had reached, raw or hex-converted, when the
                // failure happened.
                throw new Exception("brInfoMaintenance = " + Response + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Monochrome model with fixed capability flags, a multi-part firmware string and traced
    /// maintenance replies.
    /// </summary>
    public class MFC8712DW : BrotherStatistics
    {
        /// <summary>
        /// Per-device trace, created in the constructor and keyed by the device's AddressName; only
        /// LoadSuppliesList writes to it.
        /// </summary>
        private TraceHelper _trace;

        public MFC8712DW(PrinterDevice pd)
        {
            this._trace = new TraceHelper("Monitoration", pd.AddressName);
            this._printerDevice = pd;
        }
        /// <summary>
        /// Builds a "¬"-separated string: first one firmware OID, then four OIDs formed by
        /// appending 5, 6, 7 and 8 to the prefix. With replies A, B, C, D, E the result is
        /// "A¬B¬C¬D¬E". An empty reply still adds its separator, so the loop contributes exactly
        /// four separators.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            int inc = 5;
            string at = ".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.";
            string sep = "¬";
            string result = "";

            result = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.1240.6.5.0", _printerDevice).ToString();

            for (int i = 0; i < 4; i++)
            {
                string res = SnmpHelper.GetResponse(at + inc.ToString(), _printerDevice).ToString();
                result += sep + res;
                inc++;
            }

            return result;
        }
        /// <summary>
        /// Capabilities are fixed for this model, not queried: copier, fax, duplex and scan are set
        /// true, and color is set false.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Uses the same parse pipeline as MFC8520DN, but also traces the raw and hex-converted
        /// reply and accepts tokens carrying "0x".
        /// </summary>
        public override void LoadSuppliesList()
        {
            string Response = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // The reply is logged before the empty check, so a blank reply is still recorded.
            _trace.Write("brInfoMaintenance = " + Response);
            if (Response.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] brInfoMaintenance = null;
                if (!Response.ToLower().Contains(" ff") && !Response.ToLower().Contains("-ff"))
                {
                    Response = System.BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(Response.Trim()));
                    // This second trace shows the hex form before the space-to-zero rewrites
                    // below.
                    _trace.Write("brInfoMaintenance02 = " + Response);
                    Response = Response.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    Response = Response.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    Response = Response.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenance = Response.Trim().Split('-');

                if (brInfoMaintenance.Length == 1)
                {
                    brInfoMaintenance = Response.Trim().Split(' ');
                }

                List<byte> brBytesInfoMaintenance = new List<byte>();
                string full = "";
                foreach (string s in brInfoMaintenance)
                {
                    // Tokens containing "0x" lose their first two characters before parsing, so
                    // "0x1A" parses to 26; other tokens are parsed unchanged.
                    if (s.Contains("0x"))
                    {
                        full = s.Remove(0, 2);
                        brBytesInfoMaintenance.Add(byte.Parse(full, System.Globalization.NumberStyles.HexNumber));
                    }
                    else
                        brBytesInfoMaintenance.Add(byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance priv = new PrivateMibInfoMaintenance(brBytesInfoMaintenance);
                priv.DoParser();

                // The device holds a copy, so the removals below change that copy and leave
                // priv.SuppliesList untouched.
                _printerDevice.SuppliesList = new List<Supply>(priv.SuppliesList);

                // Each removal from the list being enumerated is followed at once by break, so the
                // enumerator is never advanced after the change. This loop drops the first "fuser
                // unit" entry.
                foreach (Supply suprF in this._printerDevice.SuppliesList)
                    if (suprF.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(suprF);
                        break;
                    }

                foreach (Supply suprL in this._printerDevice.SuppliesList)
                    if (suprL.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(suprL);
                        break;
                    }

                // Unlike MFC8520DN, the break here means only the first "ink" entry is removed.
                foreach (Supply suprK in this._printerDevice.SuppliesList)
                    if (suprK.Description.ToLower().IndexOf("ink") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(suprK);
                        break;
                    }

                // Retypes the remaining supplies by description: "laser" gives LaserUnit and "pf"
                // gives PaperFeedingKit. The "pf" check runs second, so a description containing
                // both ends up as PaperFeedingKit.
                foreach (Supply supp in this._printerDevice.SuppliesList)
                {
                    if (supp.Description.ToLower().Contains("laser"))
                        supp.Type = SupplyType.LaserUnit;
                    if (supp.Description.ToLower().Contains("pf"))
                        supp.Type = SupplyType.PaperFeedingKit;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + Response + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same Total post-processing as MFC8520DN: base counters, with Mono and Color on Total
        /// counters set to 0.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = counter.Color = 0;
                }
            }
        }
    }

    /// <summary>
    /// Color model whose counters are read entirely from SNMP here, with no use of the base counter
    /// loader.
    /// </summary>
    class MFC9970CDW : BrotherStatistics
    {
        /// <summary>
        /// Per-device trace keyed by AddressName; written only while loading supplies.
        /// </summary>
        private TraceHelper _trace;

        public MFC9970CDW(PrinterDevice printerDevice)
        {
            this._trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Fixed capabilities: all five flags are set true, including IsColor, which the detailed
        /// counters below consult.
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
        /// Same reply normalisation and parse as MFC8520DN, without the "0x" token handling.
        /// </summary>
        public override void LoadSuppliesList()
        {
            string Response = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            _trace.Write("brInfoMaintenance = " + Response);
            if (Response.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] brInfoMaintenance = null;
                if (!Response.ToLower().Contains(" ff") && !Response.ToLower().Contains("-ff"))
                {
                    Response = System.BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(Response.Trim()));
                    _trace.Write("brInfoMaintenance02 = " + Response);
                    Response = Response.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    Response = Response.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    Response = Response.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenance = Response.Trim().Split('-');

                if (brInfoMaintenance.Length == 1)
                {
                    brInfoMaintenance = Response.Trim().Split(' ');
                }

                List<byte> brBytesInfoMaintenance = new List<byte>();
                foreach (string s in brInfoMaintenance)
                {
                    brBytesInfoMaintenance.Add(byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance priv = new PrivateMibInfoMaintenance(brBytesInfoMaintenance);
                priv.DoParser();
                // The device list is the parser's own list object, so the removals below also
                // change priv.SuppliesList. Each loop breaks right after its removal, so
                // enumeration never continues on a changed list.
                _printerDevice.SuppliesList = priv.SuppliesList;

                foreach (Supply suprF in this._printerDevice.SuppliesList)
                    if (suprF.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(suprF);
                        break;
                    }

                // Only the first fuser unit and first laser unit entries are dropped; this model
                // gets no ink filtering and no retyping.
                foreach (Supply suprL in this._printerDevice.SuppliesList)
                    if (suprL.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        _printerDevice.SuppliesList.Remove(suprL);
                        break;
                    }
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + Response + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Does not call the base loader. It adds a Total counter and then Copy, Scan, Fax and
        /// Print counters. Finally it adds one counter per recognised row of a detailed table, all
        /// through Statistic.AddCounter.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;

            #region Total
            counter = new Counter(CounterType.Total);
            // OIDGeneral is an inherited field; only Total is set on this counter.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Copias
            // Copy, Fax and Print each read three consecutive OID suffixes for Total, Color and
            // Mono: 4–6 for copy, 7–9 for fax and 1–3 for print.
            counter = new Counter(CounterType.Copy);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Scan
            counter = new Counter(CounterType.Scan);
            // Scan has a single Total summed from three rows; replies 10, 5 and 0 give 15. Color
            // and Mono are not set.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Fax
            counter = new Counter(CounterType.Fax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Impressao
            counter = new Counter(CounterType.Print);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Detailed
            // Finds the table size by probing row indexes until a reply is empty. With rows 1–3
            // filled and row 4 empty, i ends at 4, so x runs 1 to 3. If row 1 is already empty, i
            // is 1 and no detailed counter is added.
            int i = 0;
            int u = 0;
            do
            {
                ++i;
            }
            while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), _printerDevice).ToString()));
            // Each row is queried a second time, and its value is parsed as an int. The switch
            // maps that value to a counter type, and the count is read from the same index x in
            // the .3. column.
            for (int x = 1; x < i; ++x)
            {
                // Values that fail TryParse are skipped, as are numbers with no matching case.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + x.ToString(), _printerDevice).ToString(), out u))
                {
                    switch (u)
                    {
                        // Several codes share one counter type, and each matching row makes its
                        // own AddCounter call. Two rows with codes 26 and 893 therefore produce
                        // two CopyLetter counters.
                        case 999:
                            counter = new Counter(CounterType.CopyOther);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            // Mono mirrors Total only when IsColor is false at this point.
                            // GetIsColor in this class sets it true, so the outcome depends on
                            // whether that method ran first.
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            counter = new Counter(CounterType.CopyLetter);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 898:
                            counter = new Counter(CounterType.CopyFolio);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 27:
                            counter = new Counter(CounterType.CopyLegal);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25:
                        case 910:
                            counter = new Counter(CounterType.CopyB4);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 46:
                            counter = new Counter(CounterType.CopyStatement);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            counter = new Counter(CounterType.CopyA5);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890:
                            counter = new Counter(CounterType.CopyIDCard);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 891:
                            counter = new Counter(CounterType.CopyB5);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 2:
                        case 892:
                            counter = new Counter(CounterType.CopyA6);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 3:
                        case 909:
                            counter = new Counter(CounterType.CopyA3);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.CopyA4);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903:
                            counter = new Counter(CounterType.Sapporo);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + x.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor) { counter.Mono = counter.Total; }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        // Unrecognised codes add no counter.
                        default:
                            break;
                    }
                }
            }
            #endregion Detailed
        }
    }

    /// <summary>
    /// Supplies come from the maintenance reply plus one black entry read separately. The base
    /// print, copy, fax and document counters are replaced with values read here.
    /// </summary>
    class MFCJ5930DW : BrotherStatistics
    {
        public MFCJ5930DW(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        /// <summary>
        /// Same reply normalisation and parse as MFC8520DN. Afterwards waste entries are removed,
        /// yellow entries are relabelled as ink, and a black supply is appended.
        /// </summary>
        public override void LoadSuppliesList()
        {
            string Response = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            if (Response.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] brInfoMaintenance = null;
                if (!Response.ToLower().Contains(" ff") && !Response.ToLower().Contains("-ff"))
                {
                    Response = System.BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(Response.Trim()));
                    Response = Response.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    Response = Response.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    Response = Response.Replace("01-02-20", "01-02-00");
                }
                brInfoMaintenance = Response.Trim().Split('-');
                if (brInfoMaintenance.Length == 1)
                {
                    brInfoMaintenance = Response.Trim().Split(' ');
                }
                List<byte> brBytesInfoMaintenance = new List<byte>();
                foreach (string s in brInfoMaintenance)
                {
                    brBytesInfoMaintenance.Add(byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
                }
                PrivateMibInfoMaintenance priv = new PrivateMibInfoMaintenance(brBytesInfoMaintenance);
                priv.DoParser();
                // Device and parser share one list object. The loop enumerates a snapshot copy, so
                // removing from the shared list mid-loop is allowed.
                _printerDevice.SuppliesList = priv.SuppliesList;
                foreach (Supply supp in new List<Supply>(priv.SuppliesList))
                {
                    // Every Waste entry is removed, not just the first.
                    if (supp.Type == SupplyType.Waste)
                        _printerDevice.SuppliesList.Remove(supp);
                    // Yellow entries stay in the list but are retyped to Ink. The Replace is
                    // case-sensitive, so "Toner X" becomes "Ink X" while "toner X" is left as is.
                    if (supp.Type == SupplyType.Yellow)
                    {
                        supp.Type = SupplyType.Ink;
                        supp.Description = supp.Description.Replace("Toner", "Ink");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + Response + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
            // Reached only when the reply was non-empty and parsing succeeded, since the empty
            // case returns early and failures throw. It reads description, maximum capacity and
            // level from index 1.5 of the standard Printer MIB supplies columns .6, .8 and .9. The
            // level reply goes into both Level and StatusRemain.
            Supply supplyBlack = new Supply(SupplyType.Black);
            supplyBlack.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            supplyBlack.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
            int atual = supplyBlack.Level = supplyBlack.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
            Statistic.AddSupply(_printerDevice, supplyBlack);
        }

        /// <summary>
        /// Keeps the base counters except Print, Copy, Fax and PrintDocs, which are removed and
        /// read again from this model's OIDs. It also zeroes Mono and Color on Total counters as
        /// the other models do.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Enumerates a copy because counters are removed from CountersList inside the loop.
            foreach (Counter counter in new List<Counter>(_printerDevice.CountersList))
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = counter.Color = 0;
                }

                if (counter.Type == CounterType.Print || counter.Type == CounterType.Copy || counter.Type == CounterType.Fax ||
                    counter.Type == CounterType.PrintDocs)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            // Print, Copy and Fax take Total, Color and Mono from suffixes 1–3, 4–6 and 7–9 of the
            // same table that MFC9970CDW reads.
            Counter copias = new Counter(CounterType.Print);
            copias.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            copias.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            copias.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, copias);

            copias = new Counter(CounterType.Copy);
            copias.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            copias.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            copias.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, copias);

            copias = new Counter(CounterType.Fax);
            copias.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            copias.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            copias.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, copias);

            // PrintDocs has only a Total, the sum of suffixes 11 and 14; replies 120 and 30 give
            // 150.
            copias = new Counter(CounterType.PrintDocs);
            copias.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.11", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, copias);
        }
    }
}
