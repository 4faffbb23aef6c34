/*
 * Reads usage counters and supply data over SNMP for two Brother printer models and stores them on
 * the PrinterDevice each class wraps. Each class keeps that device in the inherited _printerDevice
 * field, which its constructor sets. Its overrides query vendor OIDs through SnmpHelper, build
 * Counter objects and hand each one to Statistic.AddCounter. LoadSuppliesList in both classes
 * fetches one maintenance value and normalizes it into a dash- or space-separated hex string. It
 * parses that string into bytes for PrivateMibInfoMaintenance, then prunes and retypes the parsed
 * supplies before replacing the device's SuppliesList; a blank value falls back to the base
 * class's supply loading.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.MIB;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Model handler whose counters come partly from fixed OIDs and partly from a type-coded table
    /// read row by row, and which logs the raw maintenance value before parsing it.
    /// </summary>
    class MFCL8850CDW : BrotherStatistics
    {
        /// <summary>
        /// Created in the constructor and used only by LoadSuppliesList, to log the raw and the
        /// converted maintenance string.
        /// </summary>
        TraceHelper _trace;
        public MFCL8850CDW(PrinterDevice printerDevice)
        {
            // The trace is tagged with the device's AddressName, so log lines from several
            // monitored printers can be told apart.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }
        /// <summary>
        /// Runs in two phases: first a fixed set of counters read from known OIDs, then a scan of a
        /// table whose rows carry a numeric type code that decides which CounterType each row's
        /// value becomes.
        /// </summary>
        public override void LoadCountersList()
        {
            #region generais

            Counter counter = new Counter(CounterType.Total);
            // OIDGeneral is inherited, so the overall total uses the same OID as the base class
            // rather than a model-specific one.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter); //omiur Counter

            // Columns .4, .5 and .6 of the .52.21.1.3 table fill Total, Color and Mono separately;
            // nothing here checks that Color plus Mono equals Total.
            counter = new Counter(CounterType.ColorMono);
            //job.cnt
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//adipr Counter

            counter = new Counter(CounterType.Duplex);
            // Duplex is the sum of three rows of the .54.2.2.1.3 table, so it accumulates with +=
            // after the first assignment.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//adupi Counter

            counter = new Counter(CounterType.ScanAnalog);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//scan Counter 

            counter = new Counter(CounterType.Copy);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//copy Counter      

            #endregion

            #region spec

            // indexLimit is incremented before the first probe, so the first row queried is 1,
            // never 0.
            int indexLimit = 0;
            int typeLog = 0;

            // Probes rows 1, 2, 3 and so on until a row's type column comes back empty. Example:
            // rows 1 to 5 answer and row 6 is empty, so indexLimit ends at 6 and the loop below
            // visits 1 to 5. A gap in the table stops the scan early, and later rows are never
            // seen.
            do
            {
                indexLimit++;
            }
            while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + indexLimit.ToString(), _printerDevice).ToString()));

            // Each row's type column is queried a second time here, so a table of n rows costs
            // 2n+1 type queries plus one value query per matched row.
            for (int index = 1; index < indexLimit; index++)
            {
                // Rows whose type is not an integer are skipped rather than failing the whole
                // load.
                if (!int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + index.ToString(), _printerDevice).ToString(), out typeLog))
                    continue;

                // Labels such as 026 and 001 are plain decimal in C#, since leading zeros do not
                // make octal, so 026 matches 26. Codes not listed fall through with no counter
                // added. Each matching row makes its own AddCounter call, so two rows mapping to
                // the same CounterType produce two counters.
                switch (typeLog)
                {
                    case 999:
                        counter = new Counter(CounterType.PrintedByComputer);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        // On a monochrome device the row's value is copied into Mono as well. On a
                        // color device Mono is left as the new Counter's default, because the
                        // table has no per-color split.
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 026:
                    case 893:
                    case 894:
                        counter = new Counter(CounterType.Printed);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 898:
                        counter = new Counter(CounterType.ReversoOpcional);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 027:
                        counter = new Counter(CounterType.InkOunces);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 025:
                    case 910:
                        counter = new Counter(CounterType.Paper);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 046:
                        counter = new Counter(CounterType.Scan);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 045:
                    case 100:
                    case 899:
                        counter = new Counter(CounterType.ScannerFlatbed);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 890:
                        counter = new Counter(CounterType.Fax);
                        // Uses += on a freshly created counter, so the result equals the row's
                        // value plus whatever Total the Counter constructor starts with.
                        counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 891:
                        counter = new Counter(CounterType.copyTotal);
                        counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 002:
                    case 892:
                        counter = new Counter(CounterType.ColorPrint);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 003:
                    case 909:
                        counter = new Counter(CounterType.DuplexPrint);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                    case 001:
                    case 895:
                        counter = new Counter(CounterType.MonoPrint);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break; ;
                    case 903: //scan
                        counter = new Counter(CounterType.ScanFrom);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                        if (!_printerDevice.IsColor)
                            counter.Mono = counter.Total;

                        Statistic.AddCounter(_printerDevice, counter);
                        break;
                }
            }


            #endregion
        }

        /// <summary>
        /// Supplies come from a single maintenance OID. If it is blank the base implementation runs
        /// instead; otherwise the value is parsed into Supply objects and some of them are removed
        /// before they reach the device.
        /// </summary>
        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // Logs the value exactly as received, before any conversion, so a failed parse can be
            // compared with the raw response.
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);
            // Blank here includes a value made only of whitespace, because of the Trim.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] hexadecimal = null;

                // A value already containing " ff" or "-ff" is treated as a hex dump and split
                // directly. Any other value is taken as raw characters and converted to hex below.
                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    // Encodes the trimmed text with code page 28591 and renders the bytes with
                    // BitConverter.ToString as dash-separated pairs, e.g. three characters with
                    // codes 1, 4 and 32 become "01-04-20". Trim has already dropped leading and
                    // trailing whitespace characters, so those bytes never appear.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);


                    // Turns up to three 20 bytes after a 01-04 pair into 00. The longest pattern
                    // has to go first: running "01-04-20" first would turn "01-04-20-20-20" into
                    // "01-04-00-20-20", and the two longer patterns would then no longer match.
                    // Replace acts on every occurrence in the string.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");

                    // Same rewrite after a 01-03 pair, covering up to two bytes, again with the
                    // longer pattern first.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }


                // Converted values and dash-style dumps split on '-'. For a space-separated dump
                // like "01 04 ff" this yields a single piece, which triggers the space split
                // below.
                hexadecimal = brInfoMaintenance.Trim().Split(new char[] { '-' });

                if (hexadecimal.Length == 1)
                    hexadecimal = brInfoMaintenance.Trim().Split(new char[] { ' ' });

                List<byte> bytes = new List<byte>();

                foreach (string hexVal in hexadecimal)
                {
                    // byte.Parse throws on any piece that is not one or two hex digits. Doubled
                    // separators leave empty pieces, which throw too, and every such exception
                    // lands in the catch below.
                    bytes.Add(byte.Parse(hexVal, NumberStyles.HexNumber));
                }


                // DoParser has to run before SuppliesList is read, since the list is read straight
                // after it.
                PrivateMibInfoMaintenance infoMaintenance = new PrivateMibInfoMaintenance(bytes);
                infoMaintenance.DoParser();

                // The device temporarily gets a copy of the parsed list. The loops below enumerate
                // this copy while removing from infoMaintenance.SuppliesList, which avoids
                // changing the list being enumerated; the copy holds the same Supply objects, so
                // Remove finds them.
                _printerDevice.SuppliesList = new List<Supply>(infoMaintenance.SuppliesList);

                // Only the first supply mentioning "fuser unit" is removed, because of the break;
                // the same holds for "laser unit" below.
                foreach (Supply sup in _printerDevice.SuppliesList)
                {
                    if (sup.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        infoMaintenance.SuppliesList.Remove(sup);
                        break;
                    }
                }

                foreach (Supply sup in _printerDevice.SuppliesList)
                {
                    if (sup.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        infoMaintenance.SuppliesList.Remove(sup);
                        break;
                    }
                }

                // No break here, so every supply whose description contains "ink" anywhere is
                // removed.
                foreach (Supply sup in _printerDevice.SuppliesList)
                {
                    if (sup.Description.ToLower().IndexOf("ink") > -1)
                        infoMaintenance.SuppliesList.Remove(sup);
                }

                // Replaces the temporary copy with the pruned list, so the device ends up holding
                // infoMaintenance's own list object.
                this._printerDevice.SuppliesList = infoMaintenance.SuppliesList;

            }
            catch (Exception ex)
            {
                // Wraps any parse failure in a plain Exception whose message carries the current
                // hex string, the original message and its stack trace. The original exception
                // type is not kept as an inner exception.
                throw (new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace));

            }

        }
    }

    /// <summary>
    /// Model handler that reports fixed capabilities and reads all of its counters from fixed OIDs,
    /// with no table scan.
    /// </summary>
    class MFCL8900CDW : BrotherStatistics
    {
        public MFCL8900CDW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Joins two vendor OIDs into one string with "¬" between them, so a caller can split the
        /// two parts back out.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return
                SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.24.0", this._printerDevice).ToString() + "¬"
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.17.0", this._printerDevice).ToString();
        }

        /// <summary>
        /// This and the following Get overrides set capability flags to true without querying the
        /// printer, so these flags are constants for this model.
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
        /// Same fetch, conversion and parse as the other model, without tracing. The pruning
        /// differs: it removes every supply matching "ink" or "unit" and reassigns types for belt,
        /// laser and PF kit entries.
        /// </summary>
        public override void LoadSuppliesList()
        {

            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", this._printerDevice).ToString();
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] hexadecimal = null;

                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                hexadecimal = brInfoMaintenance.Trim().Split(new char[] { '-' });

                if (hexadecimal.Length == 1)
                    hexadecimal = brInfoMaintenance.Trim().Split(new char[] { ' ' });

                List<byte> bytes = new List<byte>();

                foreach (string hexVal in hexadecimal)
                {
                    bytes.Add(byte.Parse(hexVal, NumberStyles.HexNumber));
                }


                PrivateMibInfoMaintenance infoMaintenance = new PrivateMibInfoMaintenance(bytes);
                infoMaintenance.DoParser();

                // aux is a snapshot to iterate while removing from infoMaintenance.SuppliesList.
                List<Supply> aux = new List<Supply>(infoMaintenance.SuppliesList);

                // The checks run in order on every supply, including ones just removed, so a later
                // match overrides an earlier one; e.g. a description containing both "belt" and
                // "laser" ends as SupplyType.Other. Any "laser unit" entry is removed anyway
                // through the "unit" test.
                foreach (Supply sup in aux)
                {
                    if (sup.Description.ToLower().Contains("ink") ||
                        sup.Description.ToLower().Contains("unit"))
                    {
                        infoMaintenance.SuppliesList.Remove(sup);
                    }

                    if (sup.Description.ToLower().Contains("belt"))
                    {
                        sup.Type = SupplyType.TransferKit;
                    }

                    if (sup.Description.ToLower().Contains("laser"))
                    {
                        sup.Type = SupplyType.Other;
                    }

                    if (sup.Description.ToLower().Contains("pf kit"))
                    {
                        sup.Type = SupplyType.Kit;
                    }
                }

                this._printerDevice.SuppliesList = infoMaintenance.SuppliesList;

            }
            catch (Exception ex)
            {
                throw (new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace));

            }

        }

        /// <summary>
        /// Builds every counter from fixed OIDs. Several counters combine two OIDs, and the
        /// .52.21.1.3 columns feed different counter types here than in the other model.
        /// </summary>
        public override void LoadCountersList()
        {
            #region generais

            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter); //omiur Counter

            counter = new Counter(CounterType.Copy);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", this._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//adipr Counter

            counter = new Counter(CounterType.ColorMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", this._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//scan Counter

            // Reads the value column of the type-coded table at the fixed row 1, without checking
            // that row's type code as the other model's scan does.
            counter = new Counter(CounterType.ReversoOpcional);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);//scan Counter

            // Rows 1 to 3 of the .54.2.2.1.3 table each become a separate counter with only Total
            // set; row 4 feeds Duplex below.
            Counter counter2327 = new Counter(CounterType.InkCount_Black) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter2327);//preto Counter

            Counter counter2328 = new Counter(CounterType.InkCount_CyanAmarelho) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter2328);//preto Counter

            Counter counter2329 = new Counter(CounterType.InkCount_Magenta) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter2329);//preto Counter

            Counter counter4 = new Counter(CounterType.Duplex) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.4", this._printerDevice) };
            Statistic.AddCounter(_printerDevice, counter4);//duplex Counter

            Counter counter3 = new Counter(CounterType.ScanAnalog) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.13", this._printerDevice), Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.14", this._printerDevice), Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.15", this._printerDevice) };
            Statistic.AddCounter(_printerDevice, counter3);//scan Counter

            // Each part is a sum of two columns: Mono is .12 plus .6, Color is .11 plus .5, Total
            // is .10 plus .4. If one of a pair is 0 the counter carries only the other value.
            Counter counter12 = new Counter(CounterType.InternalPrinterCounter) { Mono = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.12", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", this._printerDevice)), Color = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.11", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", this._printerDevice)), Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.10", this._printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", this._printerDevice)) };
            Statistic.AddCounter(_printerDevice, counter12);//internalprintercounter Counter

            // Total, Color and Mono come from three separate columns (.17, .18 and .19) and are
            // not derived from one another.
            Counter counter2299 = new Counter(CounterType.Electrophotographic_Roller_Unit_Page_Count) { Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.18", this._printerDevice), Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.19", this._printerDevice), Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.17", this._printerDevice) };
            Statistic.AddCounter(_printerDevice, counter2299);//Electrophotographic_Roller_Unit_Page_Count Counter

            #endregion
        }
    }
}
