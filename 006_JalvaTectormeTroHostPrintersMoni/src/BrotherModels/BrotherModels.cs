/*
 * Model-specific Brother statistics. Each class overrides the BrotherStatistics loaders to reshape
 * the counters and supplies that the base class, or a sibling model class such as HL3040CN or
 * HL5340D, puts on the shared _printerDevice, or replaces them with values read over SNMP. Counter
 * loaders usually run the base loader first, zero the Mono/Color split of Impressions counters,
 * drop or rebuild TotalPrinted, then add counters through Statistic.AddCounter. Supply loaders
 * read a maintenance blob, turn it into a byte list, let PrivateMibInfoMaintenance parse it into
 * supplies, then filter and relabel those by description or type. A blank blob falls back to the
 * base supply loader.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// HLL6402DW keeps only the base Impressions counters, with their split zeroed, and adds
    /// counters read from vendor OIDs. Its supplies come from the maintenance blob, with ink and
    /// unit entries removed and toner marked black.
    /// </summary>
    internal class HLL6402DW : BrotherStatistics
    {
        /// <summary>
        /// Keeps the device whose counter and supply lists every loader reads and changes.
        /// </summary>
        public HLL6402DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Enumerates a copy so that Remove can be called on CountersList inside the loop.
            foreach (Counter item in new List<Counter>(_printerDevice.CountersList))
            {
                if (item.Type == CounterType.Impressions)
                {
                    // Impressions keeps only its Total; the Mono and Color split is cleared.
                    item.Mono = item.Color = 0;
                }

                // Every counter other than Impressions is dropped, so the counters added below
                // replace whatever the base loader produced for those types.
                if (item.Type != CounterType.Impressions)
                {
                    _printerDevice.CountersList.Remove(item);
                }
            }

            // Each counter below comes from one integer OID read. Mono mirrors Total for these
            // types, while TotalCopies gets only a Total.
            Counter counterMethod1 = new Counter(CounterType.TotalPrinted);
            counterMethod1.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counterMethod1.Mono = counterMethod1.Total;
            Statistic.AddCounter(_printerDevice, counterMethod1);

            Counter counterScan = new Counter(CounterType.Scan);
            counterScan.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counterScan.Mono = counterScan.Total;
            Statistic.AddCounter(_printerDevice, counterScan);

            Counter counterCopy = new Counter(CounterType.TotalCopies);
            counterCopy.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterCopy);

            Counter counterMethod2 = new Counter(CounterType.TotalPagePrinted);
            counterMethod2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            counterMethod2.Mono = counterMethod2.Total;
            Statistic.AddCounter(_printerDevice, counterMethod2);

            Counter totalCopiesPrinted = new Counter(CounterType.CopiesPrinted);
            totalCopiesPrinted.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2", _printerDevice);
            totalCopiesPrinted.Mono = totalCopiesPrinted.Total;
            Statistic.AddCounter(_printerDevice, totalCopiesPrinted);

            Counter totalLists = new Counter(CounterType.LastlistPrinted);
            totalLists.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.6", _printerDevice);
            totalLists.Mono = totalLists.Total;
            Statistic.AddCounter(_printerDevice, totalLists);
        }

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // A blank reply skips parsing and lets the base loader fill the supplies.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] levelsInHexa = null;
                // The response is taken as hex text already when it contains " ff" or "-ff" in any
                // case. Otherwise its characters are treated as raw bytes and converted to hex
                // text here.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    // Code page 28591 (ISO-8859-1) maps each character to one byte, and
                    // BitConverter.ToString writes those bytes as dash-separated hex; characters
                    // with codes 1 and 4 become "01-04".
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim())); 
                    // Rewrites 0x20 bytes that follow the 01-04, 01-03 and 01-02 markers to 0x00.
                    // Longer patterns go first: if "01-04-20" ran first, "01-04-20-20-20" would
                    // become "01-04-00-20-20" and the longer pattern could no longer match.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20","01-02-00");                
                }
                // Splits on dashes; if that yields a single token, the text is split on spaces
                // instead, so "0A 1B" becomes ["0A","1B"].
                levelsInHexa = brInfoMaintenance.Trim().Split('-');
                if (levelsInHexa.Length == 1)
                {
                    levelsInHexa = brInfoMaintenance.Trim().Split(' ');
                }
                List<byte> bytesInfoMaintenance = new List<byte>();
                foreach(string level in levelsInHexa)
                {
                    // Each token is parsed as hex, so "1B" gives 27. A token that is empty (from
                    // doubled separators), not hex, or larger than FF throws, and the catch below
                    // handles it.
                    bytesInfoMaintenance.Add(Byte.Parse(level, NumberStyles.HexNumber));
                }                

                // The parser builds its own SuppliesList from the byte list, and the filters below
                // work on that list before it is handed to the device.
                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(bytesInfoMaintenance);
                privateMibInfoMaintenance.DoParser();

                // Iterates a copy so items can be removed from the parser's list; any description
                // containing "ink" or "unit" is dropped.
                foreach (Supply item in new List<Supply>(privateMibInfoMaintenance.SuppliesList))
                {
                    if (item.Description.ToLower().Contains("ink") || item.Description.ToLower().Contains("unit"))
                    {
                        privateMibInfoMaintenance.SuppliesList.Remove(item);
                    }

                    // Toner entries get the colorant "Black".
                    if (item.Type == SupplyType.Toner)
                    {
                        item.ColorantValue = "Black";
                    }
                }

                // Replaces the device's supply list with the parser's list rather than merging
                // into it.
                _printerDevice.SuppliesList = privateMibInfoMaintenance.SuppliesList;
            }
            catch (Exception ex)
            {
                // Any parse failure is rethrown with the response text, hex-converted if that step
                // ran, plus the inner message and stack trace, so the bytes that failed appear in
                // the error.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// HLL8250CDN keeps the base counters but rebuilds TotalPrinted from the hex counter blob. Its
    /// supplies come from HL5340D, with ink, fuser unit and laser unit entries removed.
    /// </summary>
    internal class HLL8250CDN : BrotherStatistics
    {
        public HLL8250CDN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Clears the Mono/Color split of Impressions and keeps its Total.
            foreach (var contador in _printerDevice.CountersList)
            {
                if (contador.Type == CounterType.Impressions)
                {
                    contador.Mono = 0;
                    contador.Color = 0;
                }
            }

            // Drops the first TotalPrinted left by the base loader so the one built below does not
            // duplicate it. The break right after Remove ends the foreach before it moves on over
            // the changed list.
            foreach (var contador in _printerDevice.CountersList)
            {
                if (contador.Type == CounterType.TotalPrinted)
                {
                    _printerDevice.CountersList.Remove(contador);
                    break;
                }
            }

            Counter counter = new Counter(CounterType.TotalPrinted);
            // The counter blob is read as text, then b holds its characters converted byte by byte
            // to dash-separated hex.
            string impressionsInHex = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();

            string b = BitConverter.ToString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(impressionsInHex.Trim()));

            if (!string.IsNullOrEmpty(impressionsInHex))
            {
                // BrotherHexInfo.Split is tried with a space separator first. Fewer than two
                // entries means it did not fit, so a dash is tried next; a null result falls back
                // to splitting the raw response by spaces.
                List<BrotherHexInfo> brotherHexInfoList = BrotherHexInfo.Split(b, ' ', 7);
                if (brotherHexInfoList.Count < 2)
                {
                    brotherHexInfoList = BrotherHexInfo.Split(b, '-', 7);
                }
                if (brotherHexInfoList == null)
                {
                    brotherHexInfoList = BrotherHexInfo.Split(impressionsInHex, ' ', 7);
                }
                // Entries with other ids are ignored; if an id appears more than once, the last
                // one wins.
                foreach (BrotherHexInfo brotherHexInfo in brotherHexInfoList)
                {
                    if (brotherHexInfo.Id == BrotherHexId.TotalColor)
                    {
                        counter.Color = brotherHexInfo.Value;
                    }
                    else if (brotherHexInfo.Id == BrotherHexId.TotalMono)
                    {
                        counter.Mono = brotherHexInfo.Value;
                    }
                    else if (brotherHexInfo.Id == BrotherHexId.TotalSheetFeeder)
                    {
                        counter.Total = brotherHexInfo.Value;
                    }
                }
            }
            // When no sheet-feeder total was found, or it was 0, Total becomes Mono + Color; 1200
            // mono and 300 color give 1500.
            if (counter.Total == 0)
            {
                counter.Total = counter.Mono + counter.Color;
            }
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            #region supplies
            // Runs HL5340D's supply loader on the same device, then trims the device's
            // SuppliesList.
            HL5340D HL5340D = new HL5340D(_printerDevice);
            HL5340D.LoadSuppliesList();

            // Removes every Ink supply, iterating a copy so Remove is allowed.
            foreach (Supply item in new List<Supply>(_printerDevice.SuppliesList))
            {
                if (item.Type == SupplyType.Ink)
                {
                    _printerDevice.SuppliesList.Remove(item);
                }
            }

            // Only the first description containing "fuser unit" is removed, and likewise for
            // "laser unit" below; break stops each loop right after its Remove.
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().IndexOf("fuser unit") > -1)
                {
                    _printerDevice.SuppliesList.Remove(item);
                    break;
                }
            }

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().IndexOf("laser unit") > -1)
                {
                    _printerDevice.SuppliesList.Remove(item);
                    break;
                }
            }
            #endregion supplies
        }
    }

    /// <summary>
    /// HLL8350CDW handles counters and supplies the same way as HLL8250CDN, but has no raw-response
    /// fallback when the dash split returns null.
    /// </summary>
    internal class HLL8350CDW : BrotherStatistics
    {
        public HLL8350CDW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Clears the Impressions split and keeps its Total.
            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.Impressions)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
            }

            // Removes only the first base TotalPrinted, leaving the loop right after Remove, so it
            // can be replaced below.
            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.TotalPrinted)
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            // TotalPrinted is rebuilt from the counter blob: the ids for color, mono and
            // sheet-feeder totals fill Color, Mono and Total.
            Counter counter = new Counter(CounterType.TotalPrinted);
            string impressionsInHex = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();

            string b = BitConverter.ToString(System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(impressionsInHex.Trim()));

            if (!string.IsNullOrEmpty(impressionsInHex))
            {
                // Tries a space separator, then a dash if fewer than two entries come back.
                List<BrotherHexInfo> brotherHexInfoList = BrotherHexInfo.Split(b, ' ', 7);
                if (brotherHexInfoList.Count < 2)
                {
                    brotherHexInfoList = BrotherHexInfo.Split(b, '-', 7);
                }
                foreach (BrotherHexInfo brotherHexInfo in brotherHexInfoList)
                {
                    if (brotherHexInfo.Id == BrotherHexId.TotalColor)
                    {
                        counter.Color = brotherHexInfo.Value;
                    }
                    else if (brotherHexInfo.Id == BrotherHexId.TotalMono)
                    {
                        counter.Mono = brotherHexInfo.Value;
                    }
                    else if (brotherHexInfo.Id == BrotherHexId.TotalSheetFeeder)
                    {
                        counter.Total = brotherHexInfo.Value;
                    }
                }
            }
            // Falls back to Mono + Color when the blob gave no sheet-feeder total.
            if (counter.Total == 0)
            {
                counter.Total = counter.Mono + counter.Color;
            }
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            #region supplies
            // Supplies start from HL5340D's loader, then ink, the first fuser unit and the first
            // laser unit are removed.
            HL5340D HL5340D = new HL5340D(_printerDevice);
            HL5340D.LoadSuppliesList();

            foreach (Supply item in new List<Supply>(_printerDevice.SuppliesList))
            {
                if (item.Type == SupplyType.Ink)
                {
                    _printerDevice.SuppliesList.Remove(item);
                }
            }

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().IndexOf("fuser unit") > -1)
                {
                    _printerDevice.SuppliesList.Remove(item);
                    break;
                }
            }

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().IndexOf("laser unit") > -1)
                {
                    _printerDevice.SuppliesList.Remove(item);
                    break;
                }
            }
            #endregion supplies
        }
    }

    /// <summary>
    /// HLL8360CDW reads every counter directly from OIDs without the base counter loader, joins two
    /// firmware strings, and parses supplies from the maintenance blob.
    /// </summary>
    internal class HLL8360CDW : BrotherStatistics
    {
        public HLL8360CDW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // The two firmware responses are joined with '¬', the same separator MFC8512DN puts
            // between its two firmware halves.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.17.0", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.24.0", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            // Parsed the same way as in HLL6402DW: a blank reply goes to the base loader, and raw
            // text is converted to hex before the bytes are parsed.
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] levelsInHexa = null;
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }
                levelsInHexa = brInfoMaintenance.Trim().Split('-');
                if (levelsInHexa.Length == 1)
                {
                    levelsInHexa = brInfoMaintenance.Trim().Split(' ');
                }
                List<byte> bytesInfoMaintenance = new List<byte>();
                foreach (string level in levelsInHexa)
                {
                    bytesInfoMaintenance.Add(Byte.Parse(level, NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(bytesInfoMaintenance);
                privateMibInfoMaintenance.DoParser();

                // Same ink/unit filter as HLL6402DW, but the toner colorant is left as parsed.
                foreach (Supply item in new List<Supply>(privateMibInfoMaintenance.SuppliesList))
                {
                    if (item.Description.ToLower().Contains("ink") || item.Description.ToLower().Contains("unit"))
                    {
                        privateMibInfoMaintenance.SuppliesList.Remove(item);
                    }
                }

                _printerDevice.SuppliesList = privateMibInfoMaintenance.SuppliesList;
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }

        public override void LoadCountersList()
        {
            // base.LoadCountersList is not called here; Impressions takes only a Total, read from
            // the inherited OIDGeneral.
            Counter counterMethod20 = new Counter(CounterType.Impressions);
            counterMethod20.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterMethod20);

            // TotalPrinted and Scan each read Total, Color and Mono from three separate OIDs, so
            // Mono + Color is not forced to equal Total.
            Counter counterMethod1 = new Counter(CounterType.TotalPrinted);
            counterMethod1.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counterMethod1.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counterMethod1.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterMethod1);

            Counter counterMethod8 = new Counter(CounterType.Scan);
            counterMethod8.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counterMethod8.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counterMethod8.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterMethod8);

            Counter counterMethod2 = new Counter(CounterType.TotalCopies);
            // TotalCopies is the sum of two OID reads.
            counterMethod2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice) 
                + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterMethod2);

            Counter counterMethod3 = new Counter(CounterType.TotalPagePrinted);
            counterMethod3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterMethod3);
        }
    }

    /// <summary>
    /// HLL9200CDW borrows HL3040CN's counters and HL5340D's supplies, then zeroes the Impressions
    /// split and drops ink and unit supplies.
    /// </summary>
    internal class HLL9200CDW : BrotherStatistics
    {
        public HLL9200CDW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            HL3040CN HL3040CN = new HL3040CN(_printerDevice);
            HL3040CN.LoadCountersList();

            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.Impressions)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            HL5340D HL5340D = new HL5340D(_printerDevice);
            HL5340D.LoadSuppliesList();

            // Iterates a copy so every description containing "ink" or "unit" can be removed from
            // the device list.
            foreach (Supply item in new List<Supply>(_printerDevice.SuppliesList))
            {
                if (item.Description.ToLower().Contains("ink") || item.Description.ToLower().Contains("unit"))
                {
                    _printerDevice.SuppliesList.Remove(item);
                }
            }
        }
    }

    /// <summary>
    /// HLS7000DN keeps the base counters with the Impressions split zeroed, and parses supplies
    /// from the maintenance blob before retyping transfer entries for this model.
    /// </summary>
    internal class HLS7000DN : BrotherStatistics
    {
        public HLS7000DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.Impressions)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            // Starts from an empty supply list, so the parsed supplies are appended to nothing
            // left over from an earlier load.
            _printerDevice.SuppliesList = new List<Supply>();
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // On a blank reply the base loader runs, and the removals and retyping below are
            // skipped.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] levelsInHexa = null;
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(System.Text.Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }
                levelsInHexa = brInfoMaintenance.Trim().Split('-');
                if (levelsInHexa.Length == 1)
                {
                    levelsInHexa = brInfoMaintenance.Trim().Split(' ');
                }
                List<byte> bytesInfoMaintenance = new List<byte>();
                foreach (string level in levelsInHexa)
                {
                    bytesInfoMaintenance.Add(Byte.Parse(level, NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance privateMibInfoMaintenance = new PrivateMibInfoMaintenance(bytesInfoMaintenance);
                privateMibInfoMaintenance.DoParser();
                // Appends into the fresh list instead of replacing it.
                _printerDevice.SuppliesList.AddRange(privateMibInfoMaintenance.SuppliesList);
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }


            // Removes only the first "waste toner pack" entry and, in the next loop, the first
            // "ink" entry; break exits right after each Remove.
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().Contains("waste toner pack"))
                {
                    _printerDevice.SuppliesList.Remove(item);
                    break;
                }
            }
            // Runs before the Transfer rewrite below, so the "Ink Cartridge" entries created there
            // are not removed.
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Description.ToLower().Contains("ink"))
                {
                    _printerDevice.SuppliesList.Remove(item);
                    break;
                }
            }

            // Transfer becomes an Ink supply named "Ink Cartridge"; both transfer-filter types
            // become WasteToner named "Waste Ink".
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.Transfer)
                {
                    item.Type = SupplyType.Ink;
                    item.Description = "Ink Cartridge";
                }
                if (item.Type == SupplyType.NegativeTransferFilter || item.Type == SupplyType.PositiveTransferFilter)
                {
                    item.Type = SupplyType.WasteToner;
                    item.Description = "Waste Ink";
                }
            }
        }
    }

    /// <summary>
    /// Plain holder for one maintenance item's id, tag, declared length and content bytes; nothing
    /// here checks Length against Content.
    /// </summary>
    public class InfoMaintenanceItem
    {
        private byte _id;
        private byte _tag;
        private byte _length;
        private byte[] _content;

        public InfoMaintenanceItem()
        {

        }

        public byte[] Content { get => _content; set => _content = value; }
        public byte Length { get => _length; set => _length = value; }
        public byte ID { get => _id; set => _id = value; }
        public byte Tag { get => _tag; set => _tag = value; }
    }
}
