/*
 * Reads a printer's identity, supply list and page counters over SNMP and stores them on the
 * PrinterDevice passed to the constructor. Every query goes through SnmpHelper with that device.
 * Results are handed to Statistic.AddSupply and Statistic.AddCounter. LoadSuppliesList first walks
 * a description table row by row to build the supply list. Later passes over that list fill
 * colorant, capacity, type, level and part number by list position, so they depend on the order
 * the first pass created. LoadCountersList reads fixed OIDs, mostly as total and color pairs, and
 * derives mono as their difference.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    /// <summary>
    /// Implements the EpsonStatistics overrides with a fixed set of OIDs, all queried against the
    /// single device held in _printerDevice.
    /// </summary>
    public class EpsonDefaultEngine : EpsonStatistics
    {
        public EpsonDefaultEngine(PrinterDevice pd)
        {
            // Every method below queries this device, so it must be set before any of them is
            // called.
            _printerDevice = pd;            
        }
        public override string GetFirmwareVersion()
        {
            string OIDControllerA = ".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1";
            string OIDControllerB = ".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3";
            // The two controller values are joined with one space, so replies "A" and "B" give "A
            // B".
            return SnmpHelper.GetResponse(OIDControllerA, this._printerDevice).ToString() + " " + SnmpHelper.GetResponse(OIDControllerB, this._printerDevice).ToString();
        }

        public override string GetSerialNumber()
        {
            string serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", this._printerDevice).ToString();
            // The raw reply text goes through ClearSerialNumber before it is returned.
            serial = ClearSerialNumber(serial);
            return serial;
        }

        public override void LoadSuppliesList()
        {
            if ( this._printerDevice.SuppliesList == null)
            {
                // An existing list is kept rather than replaced. The later passes index it by
                // position, so they pair list entry i with table row i+1.
                this._printerDevice.SuppliesList = new List<Supply>();
            }
            //Check Description
            string OidDescriptionDefault = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";

            // Table rows are 1-based, so the walk starts at row 1 and appends the row number to
            // the prefix.
            int tc = 1;
            string temp = "";
            
            //mDescription
            while (true)
            {
                
                // A fresh Supply is built for each row and is added only after its description is
                // known to be non-empty.
                Supply mSupply = new Supply();
                try
                {
                    // A reply that is a plain string is used as is. An OctetString reply is
                    // converted through hexToString.
                    object oRes = SnmpHelper.GetResponse(OidDescriptionDefault + tc.ToString(), this._printerDevice);
                    if (oRes is string)
                    {
                        mSupply.Description = oRes.ToString();
                        // Maps every "?" and "‡" to "ç" and every "Æ" to "ã". A literal question
                        // mark in the description is also turned into "ç".
                        mSupply.Description = mSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (oRes is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if ((oRes as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString) != null)
                        {
                            mSupply.Description = hexToString(oRes);
                        }
                        mSupply.Description = mSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {

                    // Any exception from the query ends the walk. The rows already added are kept
                    // and the failing row is dropped.
                    break;
                }
                if (mSupply.Description.Length == 0)
                {
                    // An empty description also ends the walk, so the list holds the consecutive
                    // non-empty rows starting at row 1.
                    break;
                }
                // tc advances only after a row has been added, so the next query asks for the
                // following row.
                Statistic.AddSupply(this._printerDevice, mSupply);
                tc++;
            }

            //colorinde
            temp = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // For list entry i, reads column 3 at row i+1 into ColorantIndex.
            for (int tc3 = 0; tc3 < this._printerDevice.SuppliesList.Count; tc3++)
            {
                Supply mSupply = this._printerDevice.SuppliesList[tc3];
                mSupply.ColorantIndex = SnmpHelper.GetResponseInt32(temp + Convert.ToString(tc3 + 1), this._printerDevice);
                // Stores the column-6 OID for the same row as text, written without the leading
                // dot that the queried OIDs use.
                mSupply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(tc3 + 1);

            }
            //colorindevalue

            temp = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int tc2 = 0; tc2 < this._printerDevice.SuppliesList.Count; tc2++)
            {
                Supply mSupply = this._printerDevice.SuppliesList[tc2];
                // A colorant index of 0 makes the colour come from the description text. Any other
                // index looks up the colour value at that index in the .43.12 table.
                if (mSupply.ColorantIndex == 0)
                {
                    // Matching is case-insensitive and the first branch that matches wins. A
                    // description such as "Black/Cyan" therefore becomes "black". English, Spanish
                    // and Portuguese words are checked.
                    if (mSupply.Description.ToLower().IndexOf("black") > -1 || mSupply.Description.ToLower().Contains("negro") || mSupply.Description.ToLower().Contains("preto"))
                    {
                        mSupply.ColorantValue = "black";
                    }
                    else if (mSupply.Description.ToLower().IndexOf("cyan") > -1 || mSupply.Description.ToLower().Contains("ciano"))
                    {
                        mSupply.ColorantValue = "cyan";
                    }
                    else if (mSupply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        mSupply.ColorantValue = "magenta";
                    }
                    else if (mSupply.Description.ToLower().IndexOf("yellow") > -1 || mSupply.Description.ToLower().Contains("amarillo") || mSupply.Description.ToLower().Contains("amarelo"))
                    {
                        mSupply.ColorantValue = "yellow";
                    }
                    else
                    {
                        // Descriptions with no known colour word get the marker "NoApply". The
                        // part-number pass below later removes "NOAPPLY" if it appears there.
                        mSupply.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    try
                    {
                        // If this lookup throws, the empty catch leaves ColorantValue as it was
                        // before.
                        mSupply.ColorantValue = SnmpHelper.GetResponse(temp + mSupply.ColorantIndex.ToString(), this._printerDevice).ToString();
                    }
                    catch
                    {
 
                    }
                 }
            }
            //capacity unit
            string OIDCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            string OIDStatusDescription = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.";
            // Same prefix as OidDescriptionDefault, so PartNumber starts as the same row text as
            // the description, but without the character replacements.
            string OIDPartNumber = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";

            for (int tc4 = 0; tc4 < this._printerDevice.SuppliesList.Count; tc4++)
            {
                Supply mSupply = this._printerDevice.SuppliesList[tc4];
                // Each value is read at row i+1, matching the list position used by the passes
                // above.
                mSupply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDCapacity + Convert.ToString(tc4 + 1), this._printerDevice);
                mSupply.PartNumber = SnmpHelper.GetResponse(OIDPartNumber + Convert.ToString(tc4 + 1), this._printerDevice).ToString();
                
                mSupply.Unit = SnmpHelper.GetResponseInt32(OIDUnit + Convert.ToString(tc4 + 1), this._printerDevice);
                if (mSupply.Unit == 19)
                {
                    // Unit 19 sets MaxCapacity to -2. The unconditional assignment at the end of
                    // this loop gives the same -2 for every unit.
                    mSupply.MaxCapacity = -2;
                }
                // The device's type code is cast straight to SupplyType.
                mSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDType + Convert.ToString(tc4 + 1), this._printerDevice);
            
                if (mSupply.Description.ToLower().Contains("maintenance cartridge"))
                {
                    // Descriptions containing "maintenance cartridge" are forced to WasteInk,
                    // whatever type the device reported.
                    mSupply.Type = SupplyType.WasteInk;
                }
                // Level comes from column 2 of the vendor table at the same row. StatusRemain
                // holds the same number.
                mSupply.Level = SnmpHelper.GetResponseInt32(OIDStatusDescription + Convert.ToString(tc4 + 1), this._printerDevice);
                mSupply.StatusRemain = mSupply.Level;
                // MaxCapacity ends as -2 for every supply, whatever the capacity read and the unit
                // check produced above.
                mSupply.MaxCapacity = -2;
            }

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // Any description containing "initial" clears the part number. The tests use the
                // Description, while the edits change PartNumber.
                if (!s.Description.ToLower().Contains("initial"))
                {
                    //Split the Part Number
                    if (s.Description.ToLower().Contains("maintenance cartridge"))
                    {
                        // Uppercases the text and removes the type phrase with no Trim. For
                        // example, "X MAINTENANCE CARTRIDGE" becomes "X ", keeping the trailing
                        // space.
                        s.PartNumber = s.PartNumber.ToUpper().Replace("MAINTENANCE CARTRIDGE", "");
                    }
                    else if (s.Description.ToLower().Contains("ink cartridge"))
                    {
                        // The colour name goes first, then the type text. For example, "X CYAN INK
                        // CARTRIDGE" becomes "X INK CARTRIDGE", then "X". The colour name is only
                        // removed when the loop above has set ColorantValue.
                        if (!string.IsNullOrEmpty(s.ColorantValue))
                        {
                            // The colour is removed wherever it appears in the uppercased text.
                            // For a ColorantValue of "cyan", "x cyan ink cartridge" becomes "X
                            // INK CARTRIDGE".
                            s.PartNumber = s.PartNumber.ToUpper().Replace(s.ColorantValue.ToUpper(), "");
                        }
                        // Removing the type phrase and trimming then leaves "X" in that example.
                        s.PartNumber = s.PartNumber.ToUpper().Replace("INK CARTRIDGE", "").Trim();
                    }
                    else
                    {
                        // Descriptions that are neither maintenance nor ink cartridges get an
                        // empty part number.
                        s.PartNumber = "";
                    }
                }
                else 
                {
                    s.PartNumber = "";
                }
            }
        }


        public override void LoadCountersList()
        { 
            Counter mc=new Counter(CounterType.HardwareResets);//20
             // Total comes from OIDGeneral. Color and Mono are not set for this counter.
             mc.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
             Statistic.AddCounter(this._printerDevice, mc);

             // Sums rows 1 and 4 for both the total and the colour columns. For example, totals
             // 100 + 20 = 120 and colours 30 + 5 = 35 give Mono 85.
             mc = new Counter(CounterType.ImpressoesTamanhoA);//1
             //Simples Faces
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.1", this._printerDevice);
             ////Duplex Faces
             mc.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.4", this._printerDevice);
             ////Simples coloridas
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.1", this._printerDevice);
             ////Duplex coloridas
             mc.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.4", this._printerDevice);
             // Mono is Total minus Color with no lower bound, so it goes negative if the device
             // reports more colour pages than total pages.
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Rows 2 and 3 each feed a counter of their own. Row 4 is read again for
             // ImpressoesTamanhoB, so its pages count in both that counter and ImpressoesTamanhoA.
             mc = new Counter(CounterType.ImpressoesTamanhoA3);//2
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.2", this._printerDevice);//simple total
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.2", this._printerDevice);//simple color          
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             mc = new Counter(CounterType.ImpressoesTamanhoA5);//76
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.3", this._printerDevice);//simple total
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.3", this._printerDevice);//simple color          
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             mc = new Counter(CounterType.ImpressoesTamanhoB);//75
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.4", this._printerDevice);//simple total
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.4", this._printerDevice);//simple color          
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             mc = new Counter(CounterType.Reverses);//4
            // Adds four rows onto the new counter's starting Total. Only Total is set here.
            mc.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.1", this._printerDevice);
            mc.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.2", this._printerDevice);
            mc.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.3", this._printerDevice);
            mc.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.4", this._printerDevice);
             Statistic.AddCounter(this._printerDevice, mc);

             mc = new Counter(CounterType.PaginasImpressasContagemMotor);//12
             // Total adds column 4 over rows 1 to 8, and JFull adds column 7 over the same rows.
             int Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.3", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.4", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.5", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.6", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.7", this._printerDevice);
             Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", this._printerDevice);
             int JFull = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.1", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.2", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.3", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.4", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.5", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.6", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.7", this._printerDevice);
             JFull += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.8", this._printerDevice);
             // The counter's Total excludes the JFull pages.
             mc.Total = Total - JFull;
             // ColorT adds column 5 over rows 1 to 8, and ColorF adds column 9 over the same rows.
             int ColorT = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.1", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.2", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.3", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.4", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.5", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.6", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.7", this._printerDevice);
             ColorT += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.8", this._printerDevice);
             int ColorF = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.1", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.2", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.3", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.4", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.5", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.6", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.7", this._printerDevice);
             ColorF += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.8", this._printerDevice);
             // Mono is (Total − ColorT) − (JFull − ColorF), which equals mc.Total − mc.Color. For
             // example, Total 1000, JFull 50, ColorT 400 and ColorF 20 give Total 950, Color 380
             // and Mono 570.
             mc.Color = ColorT - ColorF;
             int MonoT = Total - ColorT;
             int MonoF = JFull - ColorF;
             mc.Mono = MonoT - MonoF;
             Statistic.AddCounter(this._printerDevice, mc);

             // Reuses JFull and ColorF from the block above, so this counter must stay after it.
             mc = new Counter(CounterType.PagesPrintedJamWithFlashPrint);//2290
             mc.Total = JFull;
             mc.Color = ColorF;
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Each counter from here on reads column 4 as total and column 5 as colour at a
             // single row. This one uses row 1, so its values are also part of the engine sums
             // above.
             mc = new Counter(CounterType.PaginasImpressasMagazineA);//5
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.1", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 2 also enters the engine sums.
             mc = new Counter(CounterType.PagesPrintedRCSMagazineB);//38
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.2", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 3 also enters the engine sums.
             mc = new Counter(CounterType.PaginasImpressasMagazineDeBypassA3);//7
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.3", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.3", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 4 of this table is a separate read from the row-4 page-size counter above.
             mc = new Counter(CounterType.PagesPrintedRCSTray3New);//2406
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.4", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.4", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Rows 5 to 7 also enter the engine sums. Row 8 enters the sums but has no counter of
             // its own.
             mc = new Counter(CounterType.PaginasImpressasMagazine3);//30
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.5", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.5", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             mc = new Counter(CounterType.PaginasImpressasMagazine4);//27
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.6", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.6", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             mc = new Counter(CounterType.PaginasImpressasMagazinePassoaPassoA4);//129
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.7", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.7", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // The single-row counters jump from row 7 to row 10. Row 9 is never read.
             mc = new Counter(CounterType.PaginasImpressasMagazineDeBypassDuplex);//6
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.10", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.10", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 11, read with the same total and colour columns as the other single-row
             // counters.
             mc = new Counter(CounterType.PaginasImpressasMagazineDeMultipassoDuplex);//95
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.11", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.11", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 12. Mono is the difference of the two reads, as in every block here.
             mc = new Counter(CounterType.PaginasImpressasMagazineDeMultipassoMonocromatico);//101
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.12", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.12", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 13.
             mc = new Counter(CounterType.PaginasImpressasMagazineDeDuplexB);//32
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.13", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.13", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 14.
             mc = new Counter(CounterType.PaginasImpressasMagazineDeDuplexA);//97
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.14", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.14", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 15.
             mc = new Counter(CounterType.PaginasImpressasMagazineDoMotorDuplex);//96
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.15", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.15", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 16. Row 17 is never read.
             mc = new Counter(CounterType.PaginasImpressasMagazine5RightRollerDuplexCalib);//2289
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.16", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.16", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 18. Rows 19 and 20 are never read.
             mc = new Counter(CounterType.PaginasImpressasMagazine5Letter);//46
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.18", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.18", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 21. Rows 21 to 27 are read consecutively from here to the end of the method.
             mc = new Counter(CounterType.PaginasImpressasMagazineBizB);//104
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.21", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.21", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 22.
             mc = new Counter(CounterType.PaginasImpressasMagazineBizA);//62
               mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.22", this._printerDevice);
               mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.22", this._printerDevice);
               mc.Mono = mc.Total - mc.Color;
               Statistic.AddCounter(this._printerDevice, mc); 
               
             // Row 23.
             mc = new Counter(CounterType.PagesPrintedBannerPaper);//64
               mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.23", this._printerDevice);
               mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.23", this._printerDevice);
               mc.Mono = mc.Total - mc.Color;
               Statistic.AddCounter(this._printerDevice, mc); 
             // Row 24.
             mc = new Counter(CounterType.PaginasImpressasEnvelopesA4);//11
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.24", this._printerDevice);
             mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.24", this._printerDevice);
             mc.Mono = mc.Total - mc.Color;
             Statistic.AddCounter(this._printerDevice, mc);

             // Row 25.
             mc = new Counter(CounterType.NumeroPaginasImpressasEnvelopeA3);//8
               mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.25", this._printerDevice);
               mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.25", this._printerDevice);
               mc.Mono = mc.Total - mc.Color;
               Statistic.AddCounter(this._printerDevice, mc); 
               
             // Row 26.
             mc = new Counter(CounterType.ImpressoesMagazineEnvelopeA5);//9
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.26", this._printerDevice);
               mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.26", this._printerDevice);
               mc.Mono = mc.Total - mc.Color;
               Statistic.AddCounter(this._printerDevice, mc);
               
             // Row 27 is the last row read. Each counter is handed to Statistic.AddCounter right
             // after its Mono is computed.
             mc = new Counter(CounterType.ImpressoesMagazineEnvelopeB);//48
             mc.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.27", this._printerDevice);
               mc.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.27", this._printerDevice);
               mc.Mono = mc.Total - mc.Color;
               Statistic.AddCounter(this._printerDevice, mc); 
        }
    }
}
