/*
 * Model-specific overrides of XeroxStatistics for several WorkCentre printers, which read supplies
 * and counters over SNMP and correct what the base class produces. The supplies code reads the
 * standard Printer MIB supplies table (.43.11.1.1, with column .3 colorant index, .5 type, .6
 * description, .7 unit, .8 max capacity, .9 level) and the colorant value column (.43.12.1.1.4),
 * addressing each row by its index. Part numbers and serial numbers are cut out of the free-text
 * descriptions, and for some part numbers a fixed capacity overrides the device value. Each
 * constructor only stores the device in the inherited _printerDevice field, which every override
 * then reads and writes.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.Collections;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceMonitoring;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlRequest;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
        /// <summary>
        /// Builds the whole supplies list on its own without calling the base loader, then replaces
        /// the device's list with it.
        /// </summary>
        public class XeroxWorkCentre6400X : XeroxStatistics
        {
            #region Constructors

            public XeroxWorkCentre6400X(PrinterDevice printerDevice)
            {
                this._printerDevice = printerDevice;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Works in four passes over the same list: descriptions, part numbers, colorants, then
            /// capacity, unit, type and level. Every pass after the first uses list position i as
            /// Printer MIB row i+1, so it assumes the rows were found in order 1, 2, 3 … with no
            /// gaps.
            /// </summary>
            public override void LoadSuppliesList()
            {
                List<Supply> _SuppliesList = new List<Supply>();

                // oIDDescriptionInitial is inherited; the row number is appended straight to it,
                // so it must already end with the separator before the row index.
                string _OID = oIDDescriptionInitial;
                //Montando a lista de suprimentos
                int count = 1;
                // Reads rows 1, 2, 3 … until a read throws or returns an empty description. Either
                // case ends the walk, so a single failing row hides every row after it.
                while (true)
                {
                    Supply lexSupply = new Supply();
                    try
                    {
                        lexSupply.Description = SnmpHelper.GetResponse(_OID + count.ToString(), this._printerDevice).ToString();
                        // Replaces the characters ?, ‡ and Æ in the raw text with ç and ã. Every
                        // question mark becomes ç, including real ones.
                        lexSupply.Description = lexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    catch { break; }
                    if (lexSupply.Description.Length == 0) 
                        break;
                    _SuppliesList.Add(lexSupply);
                    count++;
                }
                //Obtendo PartNumber
                for (var i = 0; i < _SuppliesList.Count; i++)
                {
                    Supply lexSupply = _SuppliesList[i];
                    try
                    {
                        // A singular "reorder number" takes the last word as the part number. The
                        // second test keeps "reorder numbers" out, because that text also contains
                        // the singular phrase. Example: "Drum, Reorder Number ABC1" gives "ABC1".
                        if (lexSupply.Description.ToLower().IndexOf("reorder number") > -1 && lexSupply.Description.ToLower().IndexOf("reorder numbers") == -1)
                        {
                            lexSupply.PartNumber = lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" ")).Trim();
                        }
                        else if (lexSupply.Description.ToLower().IndexOf("reorder numbers") > -1)
                        {
                            // For plural "reorder numbers" with "(standard capacity)", the part
                            // number is the text from the last space to the last comma. This works
                            // only when the last comma comes after the last space. Otherwise the
                            // negative length makes Substring throw, and the catch leaves an empty
                            // part number.
                            if (lexSupply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                            {
                                if (lexSupply.Description.Substring(lexSupply.Description.ToLower().LastIndexOf("reorder numbers")).Contains(","))
                                {
                                    lexSupply.PartNumber = lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" "), lexSupply.Description.LastIndexOf(",") - lexSupply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                                }
                            }
                            else
                            {
                                // Without "(standard capacity)", the part number is everything
                                // after the last comma. Example: "Toner, Reorder Numbers AAA, BBB"
                                // gives "BBB". If there is no comma, the part number is left
                                // unset.
                                if (lexSupply.Description.Substring(lexSupply.Description.ToLower().LastIndexOf("reorder numbers")).Contains(","))
                                {
                                    lexSupply.PartNumber = lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(",") + 1).Trim();
                                }
                            }
                        }
                    }
                    catch { lexSupply.PartNumber = ""; }
                    // Strips commas left over from any branch, for example when the last word of a
                    // singular "reorder number" text ends in a comma.
                    lexSupply.PartNumber = lexSupply.PartNumber.Replace(",", "");
                }

                //Obtendo ColorantIndex
                string _HeadOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
                for (var i = 0; i < _SuppliesList.Count; i++)
                {
                    Supply lexSupply = _SuppliesList[i];
                    try
                    {
                        // Reads the colorant index for the supply's row. When the read fails the
                        // index becomes 0, which sends the next pass to guessing the colour from
                        // the description.
                        lexSupply.ColorantIndex = Convert.ToInt32(SnmpHelper.GetResponse(_HeadOID + Convert.ToString(i + 1), this._printerDevice).ToString());
                    }
                    catch { lexSupply.ColorantIndex = 0; }
                }

                //Obtendo ColorantValue
                _HeadOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
                for (var i = 0; i < _SuppliesList.Count; i++)
                {
                    Supply lexSupply = _SuppliesList[i];
                    try
                    {
                        // Index 0 means the supply has no colorant row. The colour then comes from
                        // words in the description, and the first match in the order black, cyan,
                        // magenta, yellow wins. Anything else gets "NoApply".
                        if (lexSupply.ColorantIndex == 0)
                        {

                            if (lexSupply.Description.ToLower().IndexOf("black") > -1)
                            {
                                lexSupply.ColorantValue = "black";
                            }
                            else if (lexSupply.Description.ToLower().IndexOf("cyan") > -1)
                            {
                                lexSupply.ColorantValue = "cyan";
                            }
                            else if (lexSupply.Description.ToLower().IndexOf("magenta") > -1)
                            {
                                lexSupply.ColorantValue = "magenta";
                            }
                            else if (lexSupply.Description.ToLower().IndexOf("yellow") > -1)
                            {
                                lexSupply.ColorantValue = "yellow";
                            }
                            else
                            {
                                lexSupply.ColorantValue = "NoApply";
                            }

                        }
                        else
                        {
                            // A non-zero index is a row in the colorant table, so the device's own
                            // colour name is read from that row.
                            lexSupply.ColorantValue = SnmpHelper.GetResponse(_HeadOID + lexSupply.ColorantIndex.ToString(), this._printerDevice).ToString();
                        }
                    }
                    catch { lexSupply.ColorantValue = "NoApply"; }
                }



                string _OIDCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
                string _OIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
                string _OIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
                string _OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
                //Obtendo as informações dos suprimentos


                for (var i = 0; i < _SuppliesList.Count; i++)
                {
                    Supply lexSupply = _SuppliesList[i];
                    try
                    {
                        // Capacity and unit share one try. If the capacity read fails, MaxCapacity
                        // becomes -2 (the Printer MIB code for unknown) and Unit keeps whatever
                        // the new Supply started with.
                        lexSupply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(_OIDCapacity + Convert.ToString(i + 1), this._printerDevice).ToString());
                        lexSupply.Unit = Convert.ToInt32(SnmpHelper.GetResponse(_OIDUnit + Convert.ToString(i + 1), this._printerDevice).ToString());
                    }
                    catch { lexSupply.MaxCapacity = -2; }
                    // The raw integer is cast straight to SupplyType, so a value with no matching
                    // member keeps its number instead of falling back to Unknow. Only a failed
                    // read gives Unknow.
                    try { lexSupply.Type = (SupplyType)Convert.ToInt32(SnmpHelper.GetResponse(_OIDType + Convert.ToString(i + 1), this._printerDevice).ToString()); }
                    catch { lexSupply.Type = SupplyType.Unknow; }
                    // -3 on failure matches the Printer MIB code for "some remaining", so a failed
                    // read shows as present with an unknown amount.
                    try { lexSupply.Level = Convert.ToInt32(SnmpHelper.GetResponse(_OIDLevel + Convert.ToString(i + 1), this._printerDevice).ToString()); }
                    catch { lexSupply.Level = -3; }
                    // Unit 19 is percent in the Printer MIB. Only non-percent levels need
                    // CalcStatusSupply to relate level to capacity.
                    if (lexSupply.Unit != 19)
                    {
                        lexSupply.CalcStatusSupply();
                    }
                    else
                    {
                        // With a percent unit the level is already the remaining share, so it is
                        // copied as is. Example: Level 35 gives StatusRemain 35.
                        lexSupply.StatusRemain = lexSupply.Level;
                    }

                    // Runs after the status calculation so that calculation still sees the real
                    // capacity. Any unit other than 7 (impressions) then has its capacity shown as
                    // unknown.
                    if (lexSupply.Unit != 7)
                    {
                        lexSupply.MaxCapacity = -2;
                    }
                }

                //Adicionando a lista de suprimentos ao dispositivo
                this._printerDevice.SuppliesList = _SuppliesList;
            }

            #endregion
        }

        /// <summary>
        /// Keeps the base counters and supplies, then patches specific counters and the colour of
        /// drum-type supplies.
        /// </summary>
        internal class XeroxWorkCentre6515 : XeroxStatistics
        {
            #region Constructors

            public XeroxWorkCentre6515(PrinterDevice printerDevice)
            {
                this._printerDevice = printerDevice;
            }

            #endregion

            #region Overrides

            /// <summary>
            /// Zeroes the mono and colour split of every total printed-images counter and leaves
            /// Total as the base set it. It then swaps the base copy-jobs counter for one built
            /// from two model-specific OIDs.
            /// </summary>
            public override void LoadCountersList()
            {
                base.LoadCountersList();
                foreach (var counter in _printerDevice.CountersList)
                {
                    if (counter.Type == CounterType.PrintedImages_Total)
                    {
                        counter.Mono = counter.Color = 0;
                    }
                }

                // Iterates over a copy because removing from the list being enumerated would
                // throw. Only the first copy-jobs counter is removed.
                foreach (var counter in new List<Counter>(_printerDevice.CountersList))
                {
                    if (counter.Type == CounterType.PrintedPages_CopyJobs)
                    {
                        _printerDevice.CountersList.Remove(counter);
                        break;
                    }
                }

                Counter lexCounter = new Counter(CounterType.PrintedPages_CopyJobs);
                lexCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
                lexCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice);
                // Total is always the sum of the two reads, not a value read from the device.
                // Example: Mono 1200 and Color 300 give Total 1500.
                lexCounter.Total = lexCounter.Mono + lexCounter.Color;
                Statistic.AddCounter(_printerDevice, lexCounter);
            }

            /// <summary>
            /// Only Opc-type supplies get a colour, taken from colour words in English, Spanish or
            /// Portuguese.
            /// </summary>
            public override void LoadSuppliesList()
            {
                base.LoadSuppliesList();
                foreach (var supply in _printerDevice.SuppliesList)
                {
                    if (supply.Type == SupplyType.Opc)
                    {
                        // The four checks are separate ifs rather than an else chain, so the last
                        // match wins. A description containing both "black" and "cyan" ends up
                        // "Cyan".
                        if (supply.Description.ToLower().Contains("negro") || 
                            supply.Description.ToLower().Contains("black") ||
                            supply.Description.ToLower().Contains("preto"))
                        {
                            supply.ColorantValue = "Black";
                        }
                        if (supply.Description.ToLower().Contains("amarillo") ||
                            supply.Description.ToLower().Contains("yellow") ||
                            supply.Description.ToLower().Contains("amarelo"))
                        {
                            supply.ColorantValue = "Yellow";
                        }
                        if (supply.Description.ToLower().Contains("magenta"))
                        {
                            supply.ColorantValue = "Magenta";
                        }
                        if (supply.Description.ToLower().Contains("cian") ||
                            supply.Description.ToLower().Contains("cyan") ||
                            supply.Description.ToLower().Contains("ciano"))
                        {
                            supply.ColorantValue = "Cyan";
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Hard-codes every capability flag as true and fills counters and capacities from fixed
        /// OIDs, on top of what the base class read.
        /// </summary>
        internal class XeroxWorkCentre6605dn : XeroxStatistics
        {
            #region Constructors

            public XeroxWorkCentre6605dn(PrinterDevice printerDevice)
            {
                this._printerDevice = printerDevice;
            }

            #endregion

            #region Overrides

            /// <summary>
            /// Sets the flag without querying the device; the four following overrides do the same
            /// for their own flags.
            /// </summary>
            public override void GetIsColor()
            {
                _printerDevice.IsColor = true;
            }

            public override void GetIsCopier()
            {
                _printerDevice.IsCopier = true;
            }

            public override void GetIsDuplex()
            {
                _printerDevice.IsDuplex = true;
            }

            public override void GetIsFax()
            {
                _printerDevice.IsFax = true;
            }

            public override void GetIsScan()
            {
                _printerDevice.IsScan = true;
            }

            /// <summary>
            /// Takes the firmware text from sysDescr (.1.3.6.1.2.1.1.1.0). It keeps the part
            /// between the first "; " and the two characters before "pcl5", and any failure returns
            /// an empty string.
            /// </summary>
            public override string GetFirmwareVersion()
            {
                try
                {
                    string ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString();
                    // If "; " is missing, IndexOf gives -1 and only the first character is
                    // removed.
                    ret = ret.Remove(0, ret.IndexOf("; ") + 2);
                    // Cuts from two characters before "pcl5", usually the ", " before it. If
                    // "pcl5" is missing, the argument is -3 and Remove throws, which leads to
                    // string.Empty. Example: "Model; Sys 1.0, Net 2.0, PCL5e x" becomes "Sys 1.0,
                    // Net 2.0".
                    ret = ret.Remove(ret.ToLower().IndexOf("pcl5") - 2);
                    // Joins the version parts with "¬" instead of ", ". The example above returns
                    // "Sys 1.0¬Net 2.0".
                    return ret.Replace(", ", "¬");
                }
                catch { return string.Empty; }
            }

            /// <summary>
            /// Takes mono and colour page totals from two model-specific OIDs after the base
            /// counters are loaded. It overwrites every existing printed-pages total counter, or
            /// adds one if none exists.
            /// </summary>
            public override void LoadCountersList()
            {
                base.LoadCountersList();
                int mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
                int color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
                // The existence check decides between updating in place and adding, so the list
                // never gets a second total counter from this method.
                if (_printerDevice.CountersList.Exists(counter => counter.Type == CounterType.PrintedPages_Total))
                {
                    foreach (Counter c in _printerDevice.CountersList)
                    {
                        if (c.Type == CounterType.PrintedPages_Total)
                        {
                            c.Mono = mono;
                            c.Color = color;
                            c.Total = mono + color;
                        }
                    }
                }
                else
                {
                    // Total is the sum, as in the update branch. Example: mono 5000 and color 2500
                    // give Total 7500.
                    Counter lexCounter = new Counter(CounterType.PrintedPages_Total);
                    lexCounter.Mono = mono;
                    lexCounter.Color = color;
                    lexCounter.Total = color + mono;
                    Statistic.AddCounter(_printerDevice, lexCounter);
                }
            }

            /// <summary>
            /// Cleans part numbers left by the base loader, then sets capacities by supply type
            /// from fixed Printer MIB rows 1 to 8.
            /// </summary>
            public override void LoadSuppliesList()
            {
                base.LoadSuppliesList();
                foreach (var supply in _printerDevice.SuppliesList)
                {
                    try
                    {
                        // Part numbers containing "pn#" keep only the text after the first "pn",
                        // with '#' turned into a space and then trimmed. Example: "PN# ABC123"
                        // gives "ABC123".
                        if (supply.PartNumber.ToLower().Contains("pn#"))
                        {
                            supply.PartNumber = supply.PartNumber.Substring(supply.PartNumber.ToLower().IndexOf("pn") + 2).Replace('#', ' ').Trim();
                        }
                    }
                    catch { supply.PartNumber = string.Empty; }

                    // This reclassification must come before the type checks below, so the belt
                    // unit then takes its capacity from row 8.
                    if (supply.Description.ToLower().Contains("unidade da correia"))
                        supply.Type = SupplyType.MaintenanceKitArea;

                    // Toner capacity is chosen by the Portuguese colour word: cyan from row 1,
                    // magenta row 2, yellow row 3, black row 4. A toner with none of these words
                    // keeps the capacity the base class gave it.
                    if (supply.Type == SupplyType.Toner)
                    {
                        if (supply.Description.ToLower().Contains("ciano"))
                            supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                        if (supply.Description.ToLower().Contains("magenta"))
                            supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                        if (supply.Description.ToLower().Contains("amarelo"))
                            supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
                        if (supply.Description.ToLower().Contains("preto"))
                            supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
                    }
                    // Opc, waste toner, fuser and maintenance kit are tied to rows 5, 6, 7 and 8,
                    // so this relies on the device always listing its supplies in that order.
                    if (supply.Type == SupplyType.Opc)
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
                    }
                    if (supply.Type == SupplyType.WasteToner)
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", _printerDevice);
                    }
                    if (supply.Type == SupplyType.Fuser)
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.7", _printerDevice);
                    }
                    if (supply.Type == SupplyType.MaintenanceKitArea)
                    {
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.8", _printerDevice);
                    }
                }
            }

            #endregion  
        }

        /// <summary>
        /// Rebuilds the supplies list row by row with SNMP GetNext, then parses each description
        /// into part number, serial number and a shorter text. Capacity comes from a part-number
        /// table where one matches.
        /// </summary>
        public class XeroxWorkCentre6655 : XeroxStatistics
        {
            #region Constructors

            public XeroxWorkCentre6655(PrinterDevice printerDevice)
            {
                this._printerDevice = printerDevice;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Maps colour words in English, Spanish or Portuguese to a capitalised colour name.
            /// The first test that matches wins, in the order black, cyan, magenta, yellow, white,
            /// red, green, blue, so text holding both "black" and "blue" gives "Black". Text with
            /// none of these gives "NoApply".
            /// </summary>
            private string GetColorantValue(string lexColorValue)
            {
                if (lexColorValue.ToLower().IndexOf("black") > -1 ||
                lexColorValue.ToLower().Contains("negro") ||
                lexColorValue.ToLower().Contains("preto"))
                {
                    return ("Black");
                }
                else if (lexColorValue.ToLower().IndexOf("cyan") > -1 ||
                    lexColorValue.ToLower().Contains("ciano"))
                {
                    return ("Cyan");
                }
                else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                {
                    return ("Magenta");
                }
                else if (lexColorValue.ToLower().IndexOf("yellow") > -1 ||
                    lexColorValue.ToLower().Contains("amarillo") ||
                    lexColorValue.ToLower().Contains("amarelo"))
                {
                    return ("Yellow");
                }
                else if (lexColorValue.ToLower().IndexOf("white") > -1)
                {
                    return ("White");
                }
                else if (lexColorValue.ToLower().IndexOf("red") > -1)
                {
                    return ("Red");
                }
                else if (lexColorValue.ToLower().IndexOf("green") > -1)
                {
                    return ("Green");
                }
                else if (lexColorValue.ToLower().IndexOf("blue") > -1)
                {
                    return ("Blue");
                }
                else
                {
                    return ("NoApply");
                }
            }

            /// <summary>
            /// Runs two passes. The first walks the description column and adds each row through
            /// Statistic.AddSupply. The second loops over the device's resulting list to parse
            /// descriptions, look up capacities and set the remaining status.
            /// </summary>
            public override void LoadSuppliesList()
            {
                // Has no trailing dot or row number, so the first GetNext returns the column's
                // first row whatever its index is.
                string _HeadOID = ".1.3.6.1.2.1.43.11.1.1.6.1";
                string _OIDCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
                string _OIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
                string _OIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
                string _OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
                string _HeadOIDType = ".1.3.6.1.2.1.43.11.1.1.3.1.";
                string _HeadOIDType2 = ".1.3.6.1.2.1.43.12.1.1.4.1.";

                // Each GetNext rewrites _HeadOID to the OID it returned, which moves the walk one
                // row at a time. Any exception inside the try ends the walk.
                while (true)
                {
                    Supply lexSupply = new Supply();
                    try
                    {
                        lexSupply.Description = SnmpHelper.GetNextResponse(ref _HeadOID, _printerDevice).ToString();
                        // GetNext steps past the end of the column into the next object. The check
                        // stops the walk as soon as the returned OID no longer contains the
                        // description column prefix.
                        if (!_HeadOID.Contains("1.3.6.1.2.1.43.11.1.1.6.1")) break;
                        if (lexSupply.Description != null)
                        {
                            lexSupply.Description = lexSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                            // The row index is the last number of the returned OID. Every later
                            // read for this supply uses it, so gaps in row numbering are handled,
                            // unlike in the 6400X loader.
                            int Index = Convert.ToInt32(_HeadOID.Substring(_HeadOID.LastIndexOf(".") + 1));

                            // Stores the Printer MIB row index on the supply.
                            lexSupply.ClientControlID = Index.ToString();

                            lexSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(_OIDType + Index.ToString(), _printerDevice);
                            lexSupply.ColorantIndex = SnmpHelper.GetResponseInt32(_HeadOIDType + Index.ToString(), _printerDevice);
                            try
                            {
                                // Same colour choice as the 6400X loader. Index 0 falls back to
                                // description words; otherwise the colour is read from the
                                // colorant table row.
                                if (lexSupply.ColorantIndex == 0)
                                {

                                    if (lexSupply.Description.ToLower().IndexOf("black") > -1)
                                    {
                                        lexSupply.ColorantValue = "black";
                                    }
                                    else if (lexSupply.Description.ToLower().IndexOf("cyan") > -1)
                                    {
                                        lexSupply.ColorantValue = "cyan";
                                    }
                                    else if (lexSupply.Description.ToLower().IndexOf("magenta") > -1)
                                    {
                                        lexSupply.ColorantValue = "magenta";
                                    }
                                    else if (lexSupply.Description.ToLower().IndexOf("yellow") > -1)
                                    {
                                        lexSupply.ColorantValue = "yellow";
                                    }
                                    else
                                    {
                                        lexSupply.ColorantValue = "NoApply";
                                    }

                                }
                                else
                                {
                                    lexSupply.ColorantValue = SnmpHelper.GetResponse(_HeadOIDType2 + lexSupply.ColorantIndex.ToString(), _printerDevice).ToString();
                                }
                            }
                            catch { lexSupply.ColorantValue = "NoApply"; }
                            lexSupply.Level = SnmpHelper.GetResponseInt32(_OIDLevel + Index.ToString(), _printerDevice);
                            lexSupply.Unit = SnmpHelper.GetResponseInt32(_OIDUnit + Index.ToString(), _printerDevice);
                            lexSupply.MaxCapacity = SnmpHelper.GetResponseInt32(_OIDCapacity + Index.ToString(), _printerDevice);
                            // A percent unit (19) has no meaningful capacity, so it is marked -2,
                            // the Printer MIB code for unknown.
                            if (lexSupply.Unit == 19)
                            {
                                lexSupply.MaxCapacity = -2;
                            }
                            try
                            {
                                // Any negative level except -3 ("some remaining") is replaced by a
                                // fallback value from a fixed vendor OID, and that value is also
                                // used as StatusRemain.
                                if (lexSupply.Level < 0 && lexSupply.Level != -3)
                                {
                                    lexSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                    lexSupply.StatusRemain = lexSupply.Level;
                                }
                                // A level above 100 with no usable capacity cannot be a
                                // percentage, so both level and status become -3.
                                if (lexSupply.Level > 100 && lexSupply.MaxCapacity <= 0)
                                {
                                    lexSupply.Level = -3;
                                    lexSupply.StatusRemain = -3;
                                }
                                // A level above 100 with a capacity above 100 is turned into a
                                // percentage, and the capacity is then hidden as -2. Example:
                                // Level 1500 and MaxCapacity 3000 give StatusRemain 50.
                                if (lexSupply.Level > 100 && lexSupply.MaxCapacity > 100)
                                {
                                    lexSupply.StatusRemain = Convert.ToInt32((double)(((double)lexSupply.Level / (double)lexSupply.MaxCapacity) * 100));
                                    lexSupply.MaxCapacity = -2;
                                }
                            }
                            catch
                            {
                                lexSupply.Level = -999;
                            }
                        }
                    }
                    catch { break; }
                    // An empty description ends the walk before the supply is added, so an empty
                    // row hides every row after it.
                    if (lexSupply.Description.Length == 0) break;
                    Statistic.AddSupply(_printerDevice, lexSupply);
                }
                // Parses each description by the first marker it contains, in order: "p/n", "sn",
                // "s/n:crum", "s/n", ", pn", "reorder number", "reorder numbers". Any exception
                // empties the part number. A "continue" here skips the capacity lookup and status
                // step for that supply.
                foreach (var lexSupply in _printerDevice.SuppliesList) // pega cap. suprimentos da tabela oid.doc
                {
                    try
                    {
                        if (lexSupply.Description.ToLower().IndexOf("p/n") > -1)
                        {
                            int lexIni = lexSupply.Description.LastIndexOf(" ");
                            int lexFim = lexSupply.Description.Length;

                            // Without "(" the part number is the last word, and the description
                            // becomes its text before the first comma plus " (part)". Example:
                            // "Black Toner, P/N AB123" gives "Black Toner (AB123)". This branch
                            // sets PartNumber, so the block below is skipped.
                            if (lexSupply.Description.IndexOf("(") == -1)
                            {
                                lexFim = lexSupply.Description.Length - lexIni;
                                string lexValue = lexSupply.Description.Substring(lexIni, lexFim).Trim();

                                lexSupply.PartNumber = lexValue;
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                            }
                            else
                            {
                                // For "110 v" text, the start moves a fixed 14 characters back
                                // from the last space, and the part number runs up to the last
                                // "(". The continue then skips the rest of the loop body for this
                                // supply.
                                if (lexSupply.Description.ToLower().IndexOf("110 v") > -1)
                                {
                                    lexIni = lexIni - 14;
                                    lexFim = lexSupply.Description.LastIndexOf("(");

                                    lexSupply.PartNumber = lexSupply.Description.Substring(lexIni, lexFim - lexIni).Trim();
                                    lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                    continue;
                                }
                                // This becomes the length from the last space to the first "(". If
                                // that "(" comes before the last space the length is negative,
                                // Substring throws, and the part number ends up empty.
                                lexFim = lexSupply.Description.IndexOf("(") - lexIni;
                            }

                            // Reached only by the "(" path without "110 v". Here the part number
                            // is cut, the description is rebuilt, and a leading literal prefix may
                            // be removed.
                            if (lexSupply.PartNumber.Length == 0)
                            {
                                string lexValue = lexSupply.Description.Substring(lexIni, lexFim).Trim();

                                lexSupply.PartNumber = lexValue;
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                // For the six listed part numbers the rebuilt description is kept
                                // whole. For all others, if the searched prefix is present, the
                                // description keeps only the text after that prefix and one more
                                // character.
                                if (lexSupply.Description.ToLower().IndexOf("108r00723") == -1 &&
                                   lexSupply.Description.ToLower().IndexOf("108r00724") == -1 &&
                                   lexSupply.Description.ToLower().IndexOf("108r00725") == -1 &&
                                   lexSupply.Description.ToLower().IndexOf("108r00727") == -1 &&
                                   lexSupply.Description.ToLower().IndexOf("108r00676") == -1 &&
                                   lexSupply.Description.ToLower().IndexOf("109r00754") == -1)
                                {
                                    if (lexSupply.Description.ToLower().IndexOf("genuine xerox") > -1)
                                    {
                                        lexIni = lexSupply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                        lexFim = lexSupply.Description.Length - lexIni;

                                        lexSupply.Description = lexSupply.Description.Substring(lexIni, lexFim).Trim();
                                    }
                                }
                            }
                        }
                        else if (lexSupply.Description.ToLower().IndexOf("sn") > -1)
                        {
                            // Any description containing "sn" lands here before the "s/n"
                            // branches. The serial number is the text after "sn" and the
                            // description the text before it, with semicolons turned into spaces.
                            int lexIni = lexSupply.Description.ToLower().IndexOf("sn");
                            lexSupply.SerialNumber = lexSupply.Description.Substring(lexIni + 2);
                            lexSupply.Description = lexSupply.Description.Substring(0, lexIni);
                            lexSupply.Description = lexSupply.Description.Replace(";", " ");
                        }
                        else if (lexSupply.Description.ToLower().IndexOf("s/n:crum") > -1)
                        {
                            int lexIni = lexSupply.Description.ToLower().IndexOf("s/n:crum");
                            // Skips nine characters: the eight of "s/n:crum" plus the one after
                            // them.
                            lexSupply.SerialNumber = lexSupply.Description.Substring(lexIni + 9);
                            lexSupply.Description = lexSupply.Description.Substring(0, lexIni);
                        }
                        else if (lexSupply.Description.ToLower().IndexOf("s/n") > -1)
                        {
                            int lexIni = lexSupply.Description.ToLower().IndexOf("s/n");
                            // Unlike the branches above, the serial number here begins with the
                            // "s/n" marker itself.
                            lexSupply.SerialNumber = lexSupply.Description.Substring(lexIni);
                            lexSupply.Description = lexSupply.Description.Substring(0, lexIni);
                        }
                        else if (lexSupply.Description.ToLower().IndexOf(", pn") > -1)
                        {

                            // Same split as the "p/n" branch. However, in the "(" case without
                            // "110 v" only PartNumber is set and the description is kept
                            // unchanged.
                            int lexIni = lexSupply.Description.LastIndexOf(" ");
                            int lexFim = lexSupply.Description.Length;

                            if (lexSupply.Description.IndexOf("(") == -1)
                            {
                                lexFim = lexSupply.Description.Length - lexIni;
                                string lexValue = lexSupply.Description.Substring(lexIni, lexFim).Trim();

                                lexSupply.PartNumber = lexValue;
                                lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                            }
                            else
                            {
                                if (lexSupply.Description.ToLower().IndexOf("110 v") > -1)
                                {
                                    lexIni = lexIni - 14;
                                    lexFim = lexSupply.Description.LastIndexOf("(");

                                    lexSupply.PartNumber = lexSupply.Description.Substring(lexIni, lexFim - lexIni).Trim();
                                    lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + " (" + lexSupply.PartNumber + ")";
                                    continue;
                                }
                                lexFim = lexSupply.Description.IndexOf("(") - lexIni;
                                lexSupply.PartNumber = lexSupply.Description.Substring(lexIni, lexFim).Trim();
                            }
                        }
                        else if (lexSupply.Description.ToLower().IndexOf("reorder number") > -1 && lexSupply.Description.ToLower().IndexOf("reorder numbers") == -1)
                        {
                            // Singular "reorder number" takes the last word as the part number and
                            // appends it in parentheses, with no space, to the text before the
                            // first comma.
                            lexSupply.PartNumber = lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" ")).Trim();
                            lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + "(" + lexSupply.PartNumber + ")";
                        }
                        else if (lexSupply.Description.ToLower().IndexOf("reorder numbers") > -1)
                        {
                            // Same part-number rules as in the 6400X loader. Here, though, there
                            // is no comma check, so a missing comma makes Substring throw and the
                            // catch empties the part number.
                            if (lexSupply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                            {
                                lexSupply.PartNumber = lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(" "), lexSupply.Description.LastIndexOf(",") - lexSupply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                            }
                            else
                            {
                                lexSupply.PartNumber = lexSupply.Description.Substring(lexSupply.Description.LastIndexOf(",") + 1).Trim();
                            }
                            lexSupply.Description = lexSupply.Description.Substring(0, lexSupply.Description.IndexOf(",")) + "(" + lexSupply.PartNumber + ")";
                        }
                    }
                    catch { lexSupply.PartNumber = ""; }
                    // Removes stray commas and semicolons so the part number can match the
                    // capacity table below.
                    lexSupply.PartNumber = lexSupply.PartNumber.Replace(",", "").Replace(";", "");
                    if (lexSupply.PartNumber.Length > 0)
                    {
                        // The braceless if governs only the switch, so toner on a device whose
                        // model is exactly "workcentre 6400x" keeps its device capacity. A part
                        // number not listed leaves MaxCapacity unchanged.
                        if (_printerDevice.Model.ToLower() != "workcentre 6400x" || lexSupply.Type != SupplyType.Toner)
                        switch (lexSupply.PartNumber.ToLower())
                        {
                            // Each group of cases shares one fixed capacity, compared in lower
                            // case. For example, "108R00668" after ToLower gives 3000.
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                lexSupply.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                lexSupply.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                lexSupply.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                lexSupply.MaxCapacity = 3400;
                                break;
                            case "108r00676":
                                lexSupply.MaxCapacity = 30000;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                lexSupply.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                lexSupply.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                lexSupply.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                lexSupply.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                lexSupply.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                                lexSupply.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                                lexSupply.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                                lexSupply.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                lexSupply.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                lexSupply.MaxCapacity = 100000;
                                break;
                            case "106r01316":
                                lexSupply.MaxCapacity = 12000;
                                break;
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                lexSupply.MaxCapacity = 14000;
                                break;
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                lexSupply.MaxCapacity = 30000;
                                break;
                            case "115r00059":
                                lexSupply.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                lexSupply.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":
                                lexSupply.MaxCapacity = 120000;
                                break;
                            case "604k62200":
                            case "604k62210":
                                lexSupply.MaxCapacity = 600000;
                                break;
                        }
                    }
                    else if (this._printerDevice.Model.ToLower().Contains("workcentre 5020"))
                    {
                        // Runs only when no part number was found. On a model containing
                        // "workcentre 5020", a description with "toner" gets 12000, otherwise one
                        // with "drum" gets 22000, and anything else keeps its capacity.
                        if (lexSupply.Description.ToLower().Contains("toner"))
                        {
                            lexSupply.MaxCapacity = 12000;
                        }
                        else if (lexSupply.Description.ToLower().Contains("drum"))
                        {
                            lexSupply.MaxCapacity = 22000;
                        }
                    }

                    // A non-percent unit with a positive capacity goes through CalcStatusSupply.
                    if (lexSupply.Unit != 19 && lexSupply.MaxCapacity > 0)
                    {
                        lexSupply.CalcStatusSupply();
                    }
                    else if (lexSupply.MaxCapacity == 0 && lexSupply.Level > 100 && lexSupply.Unit == 7)
                    {
                        // Impressions (unit 7) above 100 with zero capacity cannot be turned into
                        // a share, so both values become -3.
                        lexSupply.StatusRemain = -3;
                        lexSupply.Level = -3;
                    }
                    else if (lexSupply.StatusRemain <= 0)
                    {
                        // Otherwise, a status not yet set above zero takes the level directly.
                        // Example: Unit 19, Level 40, StatusRemain 0 gives StatusRemain 40.
                        lexSupply.StatusRemain = lexSupply.Level;
                    }
                }

            }

            /// <summary>
            /// Keeps the base counters but zeroes the mono and colour split of every total
            /// printed-images counter, leaving its Total as the base set it.
            /// </summary>
            public override void LoadCountersList()
            {
                base.LoadCountersList();
                foreach (var counter in _printerDevice.CountersList)
                {
                    if (counter.Type == CounterType.PrintedImages_Total)
                    {
                        counter.Mono = 0;
                        counter.Color = 0;
                    }
                }
            }

            #endregion
        }
}
