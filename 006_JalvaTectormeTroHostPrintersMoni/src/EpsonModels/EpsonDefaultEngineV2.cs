/*
 * Reads an Epson printer's firmware, serial number, supplies and page counters over SNMP and
 * records them against the PrinterDevice given at construction. Each method passes a fixed OID and
 * _printerDevice to SnmpHelper. LoadSuppliesList first discovers supplies by walking numbered
 * description OIDs until a read fails or comes back empty. It then makes further passes that fill
 * colorant, capacity, unit, type, level and part number for each list entry by its position.
 * LoadCountersList reuses one Counter variable to build counters one after another and hands each
 * to Statistic.AddCounter, most of them with Mono taken as Total minus Color.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Types.String;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    /// <summary>
    /// Statistics reader whose supply and counter loading is replaced wholesale; it does not call
    /// the base LoadSuppliesList or LoadCountersList.
    /// </summary>
    public class EpsonDefaultEngineV2 : EpsonStatistics
    {
        public EpsonDefaultEngineV2(PrinterDevice pd)
        {
            // Every method below reads this field for its SNMP calls, so the device passed in must
            // not be null.
            this._printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            // The two responses are joined with a single space, so two values such as "AB12" and
            // "01" give "AB12 01".
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }


        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
            // The raw response text is passed through the inherited ClearSerialNumber before it is
            // returned.
            serialNumber = ClearSerialNumber(serialNumber);
            return serialNumber;
        }


        public override void LoadSuppliesList()
        {
            // Supplies are added to an existing list if there is one, so a second call adds them
            // again to the same list.
            if (_printerDevice.SuppliesList == null)
            {
                _printerDevice.SuppliesList = new List<Supply>();
            }

            string descriptionPrefix = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";
            // Supply indices on the device start at 1, which is why the later passes query j + 1
            // for list position j.
            int i = 1;
            // Discovery ends only by breaking out, either when a read throws or when a description
            // comes back empty.
            while (true)
            {
                Supply s = new Supply();

                try
                {
                    object obr;

                    // Any exception from this read is taken to mean there are no more supplies, so
                    // the loop stops without adding anything.
                    obr = SnmpHelper.GetResponse(descriptionPrefix + i.ToString(), _printerDevice);

                    if (obr is string)
                    {

                        s.Description = obr.ToString();

                        // Maps the characters ?, ‡ and Æ onto ç, ç and ã, so a genuine question
                        // mark in a description also turns into ç.
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                    else if (obr is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {

                        // For an OctetString response the description is built by hexToString and
                        // then gets the same character mapping as plain strings.
                        if (obr as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            s.Description = hexToString(obr);


                        }

                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                }
                catch
                {
                    break;

                }

                // An empty description is the second end condition; a device with no supplies
                // leaves the loop at i = 1 with nothing added.
                if (s.Description.Length == 0)
                    break;

                // The positional passes below rely on this call leaving the supplies in
                // SuppliesList in discovery order.
                Statistic.AddSupply(_printerDevice, s);
               
                
                i++;
            }

            // Atualizar o indice do ColorantIndex
            string colorantIndexPrefix = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply s = _printerDevice.SuppliesList[j];
                // The colorant index read here decides below whether the colour comes from keyword
                // matching (index 0) or from a colorant lookup.
                s.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexPrefix + Convert.ToString(j + 1), _printerDevice);
                // Stored without a leading dot, unlike the prefixes used for the SNMP reads, and
                // keyed by the supply's 1-based position.
                s.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(j + 1);
            }

            string colorantPrefix = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply s = _printerDevice.SuppliesList[j];
                // With no colorant index, the colour is guessed from the description in English,
                // Spanish or Portuguese. The checks run in the order black, cyan, magenta, yellow,
                // so "Black/Cyan" gives "black" and anything unmatched gives "NoApply".
                if (s.ColorantIndex == 0)
                {
                    if (s.Description.ToLower().IndexOf("black") > -1 || s.Description.ToLower().Contains("negro") || s.Description.ToLower().Contains("preto"))
                        s.ColorantValue = "black";
                    else
                        if (s.Description.ToLower().IndexOf("cyan") > -1 || s.Description.ToLower().Contains("ciano"))
                            s.ColorantValue = "cyan";
                        else
                            if (s.Description.ToLower().IndexOf("magenta") > -1)
                                s.ColorantValue = "magenta";
                            else
                                if (s.Description.ToLower().IndexOf("yellow") > -1 || s.Description.ToLower().Contains("amarillo") || s.Description.ToLower().Contains("amarelo"))
                                    s.ColorantValue = "yellow";
                                else
                                    s.ColorantValue = "NoApply";
                }
                else
                {
                    // A failed colorant lookup leaves ColorantValue as it was; the ink cartridge
                    // part-number cleanup further down then removes no colour name.
                    try
                    {
                        // The colorant value is read from the colorant table at the supply's
                        // colorant index, not at its list position.
                        s.ColorantValue = SnmpHelper.GetResponse(colorantPrefix + s.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch {  }
                }
            }


            string maxCapacityPrefix = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string supplyTypePrefix = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string supplyUnitPrefix = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string levelPrefix = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.";
            // This prefix is the same one used for discovery, so PartNumber starts as the supply's
            // description text, and the cleanup loop below strips words out of it.
            string partNumberPrefix = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";

            for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                Supply s = _printerDevice.SuppliesList[j];
                s.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityPrefix + Convert.ToString(j + 1), _printerDevice);
                s.PartNumber = SnmpHelper.GetResponse(partNumberPrefix + Convert.ToString(j + 1), _printerDevice).ToString();
                s.Unit = SnmpHelper.GetResponseInt32(supplyUnitPrefix + Convert.ToString(j + 1), _printerDevice);

                // Unit code 19 sets MaxCapacity to -2 here, but the last line of this loop sets -2
                // for every supply anyway.
                if (s.Unit == 19)
                {
                    s.MaxCapacity = -2;
                }


                // The numeric type read from the device is cast directly to SupplyType, and a
                // "maintenance cartridge" description then overrides it with WasteInk.
                s.Type = (SupplyType)SnmpHelper.GetResponseInt32(supplyTypePrefix + Convert.ToString(j + 1), _printerDevice);
                if (s.Description.ToLower().Contains("maintenance cartridge"))
                {
                    s.Type = SupplyType.WasteInk;
                }
                s.Level = SnmpHelper.GetResponseInt32(levelPrefix + Convert.ToString(j + 1), _printerDevice);

                // StatusRemain mirrors Level, so both hold the same value read from the device.
                s.StatusRemain = s.Level;
                // After this pass, every supply has MaxCapacity -2 whatever capacity or unit was
                // read above.
                s.MaxCapacity = -2;
            }

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // A description containing "initial" always clears the part number, even if it
                // also mentions a cartridge.
                if (!s.Description.ToLower().Contains("initial"))
                {
                    if (s.Description.ToLower().Contains("maintenance cartridge"))
                    {
                        // The result is upper-cased and loses the phrase but is not trimmed, so
                        // leading or trailing spaces remain.
                        s.PartNumber = s.PartNumber.ToUpper().Replace("MAINTENANCE CARTRIDGE", "");
                    }
                    else
                        if (s.Description.ToLower().Contains("ink cartridge"))
                        {
                            // The colour name is removed first. For example, "Black Ink Cartridge
                            // T664" with colour "black" becomes "BLACK INK CARTRIDGE T664", then "
                            // INK CARTRIDGE T664", and after the next line "T664".
                            if (!string.IsNullOrEmpty(s.ColorantValue))
                                s.PartNumber = s.PartNumber.ToUpper().Replace(s.ColorantValue.ToUpper(), "");
                            s.PartNumber = s.PartNumber.ToUpper().Replace("INK CARTRIDGE", "").Trim();
                        }
                        else
                        {
                            // Supplies that are neither ink nor maintenance cartridges end up with
                            // no part number.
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
           
           
            Counter counter = new Counter(CounterType.UserNotification_All);
                // OIDGeneral is provided by the base class; this counter carries only a Total.
                counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.PrintedMedia_All);
                // Total and Color are each the sum of the readings at suffixes 1 and 4. For
                // example, totals 1200 + 300 and colours 400 + 100 give Total 1500, Color 500 and
                // Mono 1000.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.1", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.1", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.4", _printerDevice);

                counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
           

           
           
            counter = new Counter(CounterType.PrintedMedia_ViewDuplex);

            // Only suffix 2 is used here, for both Total and Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.2", _printerDevice);
                counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
            
           
            counter = new Counter(CounterType.PrintedMedia_MaintenanceCounter2);

          

            // Sums column 4 over suffixes 1 to 8; these same suffixes are reported again one by
            // one further down.
            int printedMedia_Main= SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.3", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.4", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.5", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.6", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.7", _printerDevice);
            printedMedia_Main = printedMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);

                // The column-7 sum is subtracted from the printed sum for this counter's Total and
                // is also reused on its own for MaintenanceCounter2.
                int jamMedia_Main = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.1", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.2", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.3", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.4", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.5", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.6", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.7", _printerDevice);
                jamMedia_Main = jamMedia_Main + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.8", _printerDevice);


            // With an example printed sum of 1000 and a jam sum of 10, Total is 990.
            counter.Total = printedMedia_Main - jamMedia_Main;
            

            int printedMedia_Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.1", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.2", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.3", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.4", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.5", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.6", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.7", _printerDevice);
            printedMedia_Color = printedMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.8", _printerDevice);


            // This is the colour counterpart of the jam sum, read from column 9 over the same
            // eight suffixes.
            int jamMedia_Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.1", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.2", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.3", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.4", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.5", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.6", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.7", _printerDevice);
            jamMedia_Color = jamMedia_Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.9.1.8", _printerDevice);

            // Continuing the example with a colour printed sum of 400 and a colour jam sum of 4,
            // Color is 396.
            counter.Color = printedMedia_Color - jamMedia_Color;
            int printedMedia_Mono = printedMedia_Main - printedMedia_Color;
            int jamMedia_Mono = jamMedia_Main - jamMedia_Color;
            // Mono is (1000 − 400) − (10 − 4) = 594, which always equals Total minus Color.
            counter.Mono = printedMedia_Mono - jamMedia_Mono;

            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.MaintenanceCounter2);

            // Reuses the sums already read, so this counter makes no SNMP calls of its own.
            counter.Total = jamMedia_Main;
            counter.Color = jamMedia_Color;

            counter.Mono = counter.Total - counter.Color;

            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.PrintedMedia_BW);
            

            // From here on, each counter reads column 4 as Total and column 5 as Color at one
            // suffix and derives Mono by subtraction, so a Color larger than Total gives a
            // negative Mono.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.1", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);
           

            counter = new Counter(CounterType.PrintedMedia_Default);
          
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.2", _printerDevice);

                counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
            
           
            counter = new Counter(CounterType.PrintedMedia_Manual);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.3", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);
          
            counter = new Counter(CounterType.PrintedMedia_MinTray);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.4", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.4", _printerDevice);
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);
            
            counter = new Counter(CounterType.PrintedMedia_Envelope);


            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.5", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.5", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.PrintedMedia_LargePaper);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.6", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);



            counter = new Counter(CounterType.PrintedMedia_Specified);
          
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.7", _printerDevice);

                counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);

            // The per-suffix counters continue at suffix 10 after 1 to 7; suffixes 8 and 9 appear
            // only in the sums above.
            counter = new Counter(CounterType.PrintedMedia_Duplex);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.10", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.10", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.MediaPath_TottalPage);
           
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.11", _printerDevice);
                

                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.11", _printerDevice);

                counter.Mono = counter.Total - counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
            
            
            counter = new Counter(CounterType.MediaPath_Default);
            
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.12", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.12", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.MediaPath_Cassette1);
           
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.13", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.13", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.MediaPath_Cassette2);
            
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.14", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.14", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.MediaPath_Cassette3);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.15", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.15", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.MediaPath_Cassette4);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.16", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.16", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);



            // Suffix 17 is not read; the sequence goes from 16 to 18.
            counter = new Counter(CounterType.MediaPath_MPT);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.18", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.18", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            // The sequence resumes at 21 after 18 and then runs in steps of one up to 27.
            counter = new Counter(CounterType.FaceUp_Configurable1);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.21", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.21", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.FaceUp_Configurable2);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.22", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.22", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.StackerFeed);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.23", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.23", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.FaceDown_PaperFull);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.24", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.24", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.MediaPath_DuplexFeed);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.25", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.25", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.PrintedMedia_UpperLeft);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.26", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.26", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.PrintedMedia_UpperReverse);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.27", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.27", _printerDevice);

            counter.Mono = counter.Total - counter.Color;
            // Counters are added in the order built here, and each goes through
            // Statistic.AddCounter with the same device.
            Statistic.AddCounter(this._printerDevice, counter);
        }
    }
}
