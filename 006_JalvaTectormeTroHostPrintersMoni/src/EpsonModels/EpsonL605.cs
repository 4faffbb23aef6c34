/*
 * Reports an Epson model whose counters come from EpsonDefaultEngine, with its TotalScanScanner
 * entries replaced by one TotalScanner counter read from vendor OIDs. Supplies are built in stages
 * over the same list. Four ink cartridges are added with fixed descriptions; each list position i
 * then gets its Printer MIB colorant index, a colorant name, and capacity, part code, unit, type
 * and level. Finally the part code is cleaned using the description and colorant name. All
 * capability flags are fixed to true, and GetSerialNumber also stores the serial it reads on the
 * device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonL605 : EpsonStatistics
    {
        public EpsonL605(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            EpsonDefaultEngine engine = new EpsonDefaultEngine(_printerDevice);
            engine.LoadCountersList();

            // ToList iterates a snapshot, so every TotalScanScanner counter can be removed from
            // the live list without breaking the enumeration.
            foreach (var counter in _printerDevice.CountersList.ToList())
                if (counter.Type == CounterType.TotalScanScanner)
                    _printerDevice.CountersList.Remove(counter);
            
            Counter c = new Counter();
            c.Type = CounterType.TotalScanner;            
            // Convert.ToInt32 parses the textual SNMP response, so a non-numeric response throws
            // FormatException out of this method; for example Total 2400 and Color 900 give Mono
            // 1500.
            c.Total = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.3", this._printerDevice).ToString());
            c.Color = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.3", this._printerDevice).ToString());
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override string GetSerialNumber()
        {
            // The assignment stores the serial on the device as well as returning it, so it is set
            // on _printerDevice even when callers ignore the return value.
            return _printerDevice.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", this._printerDevice).ToString();
        }

         public override void LoadSuppliesList()
        {
            // The list is created here when absent so that the Count and indexer used by the loops
            // below have a list to work on.
            if (_printerDevice.SuppliesList == null)
                _printerDevice.SuppliesList = new List<Supply>();
            
            // Positions 0 to 3 get black, cyan, magenta and yellow descriptions; these
            // descriptions later drive the colorant fallback and the part-number cleanup.
            for (int i = 0; i < 4; i++)
            {
                Supply s = new Supply();
                if (i == 0)
                    s.Description = "Black Ink Cartridge";

                if (i == 1)
                    s.Description = "Cyan Ink Cartridge";
                
                if (i == 2)
                    s.Description = "Magenta Ink Cartridge";
                
                if (i == 3)
                    s.Description = "Yellow Ink Cartridge";

                Statistic.AddSupply(_printerDevice, s);
            }

            string indentificadorIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // List position i maps to Printer MIB row i + 1 here and in the later loops, so the
            // list order must match the device's supply rows. ClientControlID records the
            // description OID of that row.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                s.ColorantIndex = SnmpHelper.GetResponseInt32(indentificadorIndex + Convert.ToString(i + 1), _printerDevice);
                s.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }
            
            string indentificadorValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";                        

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];

                // In the Printer MIB a colorant index of 0 means there is no colorant entry, so
                // the name is derived from English, Spanish or Portuguese words in the
                // description. For example "Cyan Ink Cartridge" gives "cyan", and anything
                // unmatched gives "NoApply".
                if (s.ColorantIndex == 0)
                {
                    if (s.Description.ToLower().IndexOf("black") > -1 || s.Description.ToLower().Contains("negro") || s.Description.ToLower().Contains("preto"))
                        s.ColorantValue = "black";
                    
                    else if (s.Description.ToLower().IndexOf("cyan") > -1 || s.Description.ToLower().Contains("ciano"))
                        s.ColorantValue = "cyan";
                    
                    else if (s.Description.ToLower().IndexOf("magenta") > -1)
                        s.ColorantValue = "magenta";
                    
                    else if (s.Description.ToLower().IndexOf("yellow") > -1 || s.Description.ToLower().Contains("amarillo") || s.Description.ToLower().Contains("amarelo"))
                        s.ColorantValue = "yellow";
                    
                    else
                        s.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        // Reads the colorant name from the colorant-table row the index points to.
                        // If the read throws, ColorantValue keeps whatever it held, and the
                        // cleanup below checks it for null or empty.
                        s.ColorantValue = SnmpHelper.GetResponse(indentificadorValue + s.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {
                    }
                }
            }

            string OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string idLevel = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.";
            string oidPartCode = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply s = _printerDevice.SuppliesList[i];
                s.MaxCapacity = SnmpHelper.GetResponseInt32(OIDMaxCapacity + Convert.ToString(i + 1), _printerDevice);                                
                s.PartNumber = SnmpHelper.GetResponse(oidPartCode + Convert.ToString(i + 1), _printerDevice).ToString();
                s.Unit = SnmpHelper.GetResponseInt32(OIDUnit + Convert.ToString(i + 1), _printerDevice);
                if (s.Unit == 19)
                    s.MaxCapacity = -2;
                
                s.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDType + Convert.ToString(i + 1), _printerDevice);
                // A description naming a maintenance cartridge overrides the device-reported type
                // with PrintHeadCartridge.
                if (s.Description.ToLower().Contains("maintenance cartridge"))
                    s.Type = SupplyType.PrintHeadCartridge;
                
                // Level comes from a vendor OID rather than the Printer MIB level column, and
                // StatusRemain copies it.
                s.Level = SnmpHelper.GetResponseInt32(idLevel + Convert.ToString(i + 1), _printerDevice);
                s.StatusRemain = s.Level;
                s.MaxCapacity = -2;                
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Descriptions containing "initial" fall through to the blank part number at the
                // end, as do descriptions naming neither a maintenance cartridge nor an ink
                // cartridge. The continue statements skip that blanking for the two matched kinds.
                if (!supply.Description.ToLower().Contains("initial"))
                {
                    if (supply.Description.ToLower().Contains("maintenance cartridge"))
                    {
                        // Removes the upper-case text "MAINTENANCE CARTRIDGE" from the part code,
                        // leaving the code upper-cased and untrimmed.
                        supply.PartNumber = supply.PartNumber.ToUpper().Replace("MAINTENANCE CARTRIDGE", "");
                        continue;
                    }
                    else if (supply.Description.ToLower().Contains("ink cartridge"))
                    {
                        // The colorant name is only removed when ColorantValue was set.
                        if (!string.IsNullOrEmpty(supply.ColorantValue))
                            supply.PartNumber = supply.PartNumber.ToUpper().Replace(supply.ColorantValue.ToUpper(), "");
                        // Example: part code "Black Ink Cartridge X1" with ColorantValue "black"
                        // becomes "BLACK INK CARTRIDGE X1", then " INK CARTRIDGE X1", then "  X1",
                        // and Trim yields "X1".
                        supply.PartNumber = supply.PartNumber.ToUpper().Replace("INK CARTRIDGE", "").Trim();
                        continue;
                    }
                }
                supply.PartNumber = "";
            }
        }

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
    }
}
