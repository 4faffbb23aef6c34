/*
 * Fills a PrinterDevice with the capabilities, counters and supplies of one Epson model, reading
 * values over SNMP through SnmpHelper. The constructor stores the device, and every override
 * writes into that shared object instead of returning data, except the firmware and serial
 * getters, which delegate to a fresh EpsonDefaultEngine. LoadCountersList lets the default engine
 * fill the list first, then drops two of its counter types and adds four model-specific ones.
 * LoadSuppliesList runs as a chain of passes over SuppliesList: create five named supplies, fill
 * colorant index, colorant value, capacity, type and level by position, and finally clean the part
 * numbers.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    // ReSharper disable once IdentifierTypo
    internal class EpsonL1455 : EpsonStatistics
   {
      public EpsonL1455(PrinterDevice printerDevice)
      {
         _printerDevice = printerDevice;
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

      public override string GetFirmwareVersion()
      {
         return new EpsonDefaultEngine(_printerDevice).GetFirmwareVersion();
      }

      public override string GetSerialNumber()
      {
         return new EpsonDefaultEngine(_printerDevice).GetSerialNumber();
      }

      public override void LoadCountersList()
      {
         new EpsonDefaultEngine(_printerDevice).LoadCountersList();       

         // Iterates over a copy so entries can be removed from the live list without breaking the
         // enumeration; any counter of type TotalPagesCopied or TotalMono is dropped.
         IList<Counter> toRemove = new List<Counter>(_printerDevice.CountersList);

         foreach (var item in toRemove)
         {
            if (item.Type == CounterType.TotalPagesCopied)
            {
               _printerDevice.CountersList.Remove(item);               
            }
            if (item.Type == CounterType.TotalMono)
            {
               _printerDevice.CountersList.Remove(item);
            }
         }

         // adicional os correto nos contadores

         var counter = new Counter(CounterType.EpsonCopied);
         // Mono is derived, not read: with Total 1200 and Color 700 the counter gets Mono 500. The
         // same Total/Color pattern repeats for the next three counters, which differ only in the
         // last OID digit, 1 to 4.
         counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.1", _printerDevice);
         counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.1.1", _printerDevice);
         counter.Mono = counter.Total - counter.Color;
         Statistic.AddCounter(_printerDevice, counter);

         counter = new Counter(CounterType.EpsonCopiedFromADF);
         counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.2", _printerDevice);
         counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.1.2", _printerDevice);
         counter.Mono = counter.Total - counter.Color;
         Statistic.AddCounter(_printerDevice, counter);

         counter = new Counter(CounterType.EpsonPrinted);
         counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.3", _printerDevice);
         counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.1.3", _printerDevice);
         counter.Mono = counter.Total - counter.Color;
         Statistic.AddCounter(_printerDevice, counter);

         counter = new Counter(CounterType.EpsonPrintedDuplex);
         counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.1.4", _printerDevice);
         counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.1.4", _printerDevice);
         counter.Mono = counter.Total - counter.Color;
         Statistic.AddCounter(_printerDevice, counter);
      }

      public override void LoadSuppliesList()
      {
         // Creates the list when absent so the later passes can index into it.
         if (_printerDevice.SuppliesList == null)
            _printerDevice.SuppliesList = new List<Supply>();

         // Builds exactly five supplies in the order black, cyan, magenta, yellow, maintenance;
         // that order matters because every later pass pairs list entry j with SNMP row j+1.
         for (int i = 0; i < 5; i++)
         {
            Supply objSupply = new Supply();

            // Create Description of Supply

            if (i == 0)
               objSupply.Description = "Black Ink Cartridge";
            if (i == 1)
               objSupply.Description = "Cyan Ink Cartridge";
            if (i == 2)
               objSupply.Description = "Magenta Ink Cartridge";
            if (i == 3)
               objSupply.Description = "Yellow Ink Cartridge";

            if (i == 4)
               objSupply.Description = "Maintenance Cartridge";

            Statistic.AddSupply(_printerDevice, objSupply);
         }

         // Get ColorantIndex

         var fixedOidColorantIndex = $".1.3.6.1.2.1.43.11.1.1.3.1.";         
         // Entry j gets the colorant index of row j+1; ClientControlID stores the description OID
         // for the same row, written without its leading dot.
         for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
         {
            var objSupply = _printerDevice.SuppliesList[j];
            objSupply.ColorantIndex = SnmpHelper.GetResponseInt32(fixedOidColorantIndex + Convert.ToString(j + 1), _printerDevice);
            objSupply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(j + 1);
         }
          
         // Get ColorantValue

         var fixedOidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
         for (int j = 0; j < _printerDevice.SuppliesList.Count; j++)
         {
            var objSupply = _printerDevice.SuppliesList[j];

            // When the colorant index is 0 there is no row to query, so the colour is guessed from
            // words in the description (English, Spanish or Portuguese); anything unmatched, such
            // as the maintenance cartridge, becomes NoApply.
            if (objSupply.ColorantIndex == 0)
               if (((objSupply.Description.ToLower().IndexOf("black") > -1) || (objSupply.Description.ToLower().Contains("negro"))) | (objSupply.Description.ToLower().Contains("preto")))
                  objSupply.ColorantValue = "black";

               else if ((objSupply.Description.ToLower().IndexOf("cyan") > -1) || (objSupply.Description.ToLower().Contains("ciano")))
                  objSupply.ColorantValue = "cyan";
               else if (objSupply.Description.ToLower().IndexOf("magenta") > -1)
                  objSupply.ColorantValue = "magenta";
               else if ((objSupply.Description.ToLower().IndexOf("yellow") > -1) || (objSupply.Description.ToLower().Contains("amarillo")) | (objSupply.Description.ToLower().Contains("amarelo")))
                  objSupply.ColorantValue = "yellow";
               else
                  objSupply.ColorantValue = "NoApply";
            else
            {
               try
               {
                  // Otherwise the index selects the row to read the colorant value from; an
                  // exception here is swallowed and leaves ColorantValue as it was.
                  objSupply.ColorantValue = SnmpHelper.GetResponse(fixedOidColorantValue + Convert.ToString(objSupply.ColorantIndex), _printerDevice).ToString();
               }
               catch
               {


               }

            }
         }

         // Get MaxCapacity

         var fixedOidMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
         var fixedOidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
         var fixedOidUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
         var fixedOidLevel = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.";
         var fixedOidPartNumber = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.";


         // Second positional pass: row i+1 supplies capacity, part number, unit, type and level
         // for entry i.
         for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
         {
            var objSupply = _printerDevice.SuppliesList[i];
            objSupply.MaxCapacity = SnmpHelper.GetResponseInt32(fixedOidMaxCapacity + Convert.ToString(i + 1), _printerDevice);
            objSupply.PartNumber = SnmpHelper.GetResponse(fixedOidPartNumber + Convert.ToString(i + 1), _printerDevice).ToString();
            objSupply.Unit = SnmpHelper.GetResponseInt32(fixedOidUnit + Convert.ToString(i + 1), _printerDevice);

            if (objSupply.Unit == 19)
            {
               objSupply.MaxCapacity = -2;
            }

            objSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(fixedOidType + Convert.ToString(i + 1), _printerDevice);

            // The maintenance cartridge is typed WasteTonerBag by name, whatever type the device
            // reported.
            if (objSupply.Description.ToLower().Contains("maintenance cartridge"))
               objSupply.Type = SupplyType.WasteTonerBag;

            objSupply.Level = SnmpHelper.GetResponseInt32(fixedOidLevel + Convert.ToString(i + 1), _printerDevice);
            objSupply.StatusRemain = objSupply.Level;

            // Every supply leaves this loop with MaxCapacity -2, regardless of the value read
            // above or the unit check.
            objSupply.MaxCapacity = -2;

         }

         // Strips descriptive words out of the part number read from the device. Example: with
         // ColorantValue "black", "black ink cartridge 664" becomes "BLACK INK CARTRIDGE 664",
         // then " INK CARTRIDGE 664", then "664" after the trim. Descriptions containing
         // "initial", and ones that are neither maintenance nor ink cartridges, end with an empty
         // part number.
         foreach (var szItem in _printerDevice.SuppliesList)
         {
            if (!szItem.Description.ToLower().Contains("initial"))
            {
               if (szItem.Description.ToLower().Contains("maintenance cartridge"))
               {

                  // This branch upper-cases and removes the phrase but does not trim, so
                  // surrounding spaces stay in the result.
                  szItem.PartNumber = szItem.PartNumber.ToUpper().Replace("MAINTENANCE CARTRIDGE", "");
               }
               else if (szItem.Description.ToLower().Contains("ink cartridge"))
               {
                  // The colorant name is only removed when ColorantValue was set.
                  if (!string.IsNullOrEmpty(szItem.ColorantValue))
                     szItem.PartNumber = szItem.PartNumber.ToUpper().Replace(szItem.ColorantValue.ToUpper(), "");
                  szItem.PartNumber = szItem.PartNumber.ToUpper().Replace("INK CARTRIDGE", "").Trim();
               }
               else
               {
                  szItem.PartNumber = "";
               }
            }
            else
            {
               szItem.PartNumber = "";
            }
         }

      }
   }
}
