/*
 * Reads an Epson model's status over SNMP and writes it into the PrinterDevice given to the
 * constructor, which is kept in the _printerDevice field that every method here uses. Counters
 * come from OIDGeneral and two vendor OIDs. Supplies come from fixed rows 1 to 7 of the
 * Printer-MIB supplies table, not from a walk of it. Each supply stores the raw level as both
 * Level and StatusRemain, with MaxCapacity fixed at -2. After all rows are added, a pass over
 * SuppliesList strips marker phrases from part numbers, so that pass must come after the AddSupply
 * calls.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonALC4200 : EpsonStatistics
    {
        public EpsonALC4200(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetSerialNumber()
        {
            // The vendor serial string goes through ClearSerialNumber from the base class before
            // it is returned.
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();

            serialNumber = ClearSerialNumber(serialNumber);

            return serialNumber;

        }

        public override void GetIsDuplex()
        {
            // Duplex is set to false for this model instead of being queried.
            _printerDevice.IsDuplex = false;
        }

        public override void LoadCountersList()
        {
          
            // The impression counter carries only the total from OIDGeneral. Mono and Color are
            // set to 0, so the split lives only in the recent-page counter below.
            Counter counterTotal = new Counter(CounterType.ImpCounter);
            counterTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counterTotal.Mono = 0;
            counterTotal.Color = 0;

            Statistic.AddCounter(_printerDevice, counterTotal);

            // The recent-page counter keeps the mono and color split, read from two separate
            // vendor OIDs.
            Counter counterBW = new Counter(CounterType.RecentPageCounter);
            counterBW.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);
            counterBW.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1", _printerDevice);

            // Total is the sum of the two vendor readings, for example 1200 mono plus 300 color
            // gives 1500.
            counterBW.Total = counterBW.Mono + counterBW.Color;

            Statistic.AddCounter(_printerDevice, counterBW);
        }

        public override void LoadSuppliesList()
        {
            // Creates the list when it is absent, so the part-number pass at the end has a list to
            // enumerate.
            if(_printerDevice.SuppliesList == null)
            {
                _printerDevice.SuppliesList = new List<Supply>();
            }

            // Yellow Toner                        
            Supply Toner1 = new Supply();
            // Description and PartNumber are both read from the description column of row 1. The
            // cleanup loop later trims only the part number copy.
            Toner1.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            // Level and StatusRemain read the same level column, so StatusRemain holds the raw
            // value, not a percentage worked out from capacity.
            Toner1.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            Toner1.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            Toner1.Type = SupplyType.Toner;
            Toner1.ColorantValue = "yellow";
            // MaxCapacity is fixed at -2, the unknown marker, instead of being read from the
            // capacity column.
            Toner1.MaxCapacity = -2;
            Toner1.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();

            Statistic.AddSupply(_printerDevice, Toner1);


            // Magenta Toner                        
            Supply Toner2 = new Supply();
            Toner2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            Toner2.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            Toner2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            Toner2.Type = SupplyType.Toner;
            Toner2.ColorantValue = "magenta";
            Toner2.MaxCapacity = -2;
            Toner2.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();

            Statistic.AddSupply(_printerDevice, Toner2);


            // Cyan Toner                        
            Supply Toner3 = new Supply();
            Toner3.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            Toner3.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            Toner3.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            Toner3.Type = SupplyType.Toner;
            Toner3.ColorantValue = "cyan";
            Toner3.MaxCapacity = -2;
            Toner3.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();

            Statistic.AddSupply(_printerDevice, Toner3);


            // Black Toner                    
            Supply Toner4 = new Supply();
            Toner4.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            Toner4.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            Toner4.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            Toner4.Type = SupplyType.Toner;
            Toner4.ColorantValue = "black";
            Toner4.MaxCapacity = -2;
            Toner4.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();

            Statistic.AddSupply(_printerDevice, Toner4);



            // Drum                    
            Supply Toner5 = new Supply();
            // Row 5 is typed Drum and row 6 FuserKit by position alone. ColorantValue "NoApply"
            // marks them as having no color.
            Toner5.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            Toner5.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
            Toner5.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
            Toner5.Type = SupplyType.Drum;
            Toner5.ColorantValue = "NoApply";
            Toner5.MaxCapacity = -2;
            Toner5.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();

            Statistic.AddSupply(_printerDevice, Toner5);


            // Fusor                    
            Supply Toner6 = new Supply();
            // Unlike the other six rows, this row assigns no PartNumber.
            Toner6.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
            Toner6.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.6", _printerDevice);
            Toner6.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.6", _printerDevice);
            Toner6.Type = SupplyType.FuserKit;
            Toner6.ColorantValue = "NoApply";
            Toner6.MaxCapacity = -2;

            Statistic.AddSupply(_printerDevice, Toner6);


            // TransferKit                       
            Supply Toner7 = new Supply();
            Toner7.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString();
            Toner7.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.7", _printerDevice);
            Toner7.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.7", _printerDevice);
            Toner7.Type = SupplyType.TransferKit;
            Toner7.ColorantValue = "NoApply";
            Toner7.MaxCapacity = -2;
            Toner7.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString();

            Statistic.AddSupply(_printerDevice, Toner7);

            // Runs over every entry in SuppliesList, including any that were there before this
            // call. Each test upper-cases before matching, so matching ignores case and a changed
            // part number ends up upper-case: "Toner Cartridge AB12" becomes "AB12". The three
            // tests run in turn on the already changed value, so one part number can lose more
            // than one phrase.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.PartNumber.ToUpper().Contains("TONER CARTRIDGE"))
                {
                    sup.PartNumber = sup.PartNumber.ToUpper().Replace("TONER CARTRIDGE", "").Trim();
                }
                if (sup.PartNumber.ToUpper().Contains("OPC"))
                {
                    sup.PartNumber = sup.PartNumber.ToUpper().Replace("OPC", "").Trim();
                }
                if (sup.PartNumber.ToUpper().Contains("TRANSFER UNIT"))
                {
                    sup.PartNumber = sup.PartNumber.ToUpper().Replace("TRANSFER UNIT", "").Trim();
                }
            }
        }
    }
}
