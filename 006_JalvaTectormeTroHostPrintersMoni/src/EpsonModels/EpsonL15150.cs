/*
 * Describes an Epson model whose capabilities are all reported true, whose serial and firmware
 * come straight from Epson SNMP values, and whose supplies and counters are built on top of the
 * base and default-engine results. LoadSuppliesList first lets the base class fill SuppliesList.
 * It then removes every Cartridge entry named with a colour word and appends four ink cartridges
 * and one WasteTonerBag read from fixed rows. LoadCountersList lets EpsonDefaultEngine load
 * counters and then adds one TotalMono counter whose totals are sums of two rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
  
   internal class EpsonL15150 : EpsonStatistics
   {
      public EpsonL15150(PrinterDevice printerDevice)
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

      public override string GetSerialNumber()
      {
        return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
      }

      public override string GetFirmwareVersion()
      {
         var head =  SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString();
         var tail = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();

         // Joins the two firmware parts with one space, e.g. "AB12" and "CD34" give "AB12 CD34".
         return head = $"{head} {tail}";

      }

      public override void LoadSuppliesList()
      {
         base.LoadSuppliesList();

         //Resolver problema de não separar tipo cartuchos Epson Ecotank

         IList<Supply> toRemove = new List<Supply>(_printerDevice.SuppliesList);

         foreach (var item in toRemove)
         {
            if (item.Type == SupplyType.Cartridge)
            {
               // Colour words in several languages are matched as plain substrings, so a
               // description containing "sort" or "gul" inside a longer word also matches. A
               // cartridge matching more than one list is removed by the first match; the later
               // Remove calls find nothing and return false.
               if (item.Description.ToLower().Contains("black") ||
                   item.Description.ToLower().Contains("preto") ||
                   item.Description.ToLower().Contains("negro") ||
                   item.Description.ToLower().Contains("svart") ||
                   item.Description.ToLower().Contains("sort") ||
                   item.Description.ToLower().Contains("negre") ||
                   item.Description.ToLower().Contains("czarny") ||
                   item.Description.ToLower().Contains("nero") ||
                   item.Description.ToLower().Contains("noir")
                  )
               {
                  _printerDevice.SuppliesList.Remove(item);
               }
               if (item.Description.ToLower().Contains("yellow") ||
                   item.Description.ToLower().Contains("amarelo") ||
                   item.Description.ToLower().Contains("amarillo") ||
                   item.Description.ToLower().Contains("gul") ||
                   item.Description.ToLower().Contains("groc") ||
                   item.Description.ToLower().Contains("żółty") ||
                   item.Description.ToLower().Contains("giallo") ||
                   item.Description.ToLower().Contains("jaune")
                  
                  )
               {
                  _printerDevice.SuppliesList.Remove(item);
               }
               if (item.Description.ToLower().Contains("cyan") ||
                   item.Description.ToLower().Contains("ciano") ||
                   item.Description.ToLower().Contains("cian") ||
                   item.Description.ToLower().Contains("cyjan")
                   )
               {
                  _printerDevice.SuppliesList.Remove(item);
               }
              
               if (item.Description.ToLower().Contains("magenta"))
               {
                  _printerDevice.SuppliesList.Remove(item);
               }

            }
           
         }

         // The replacement cartridges take rows 1 to 4 in the fixed order black, cyan, magenta,
         // yellow; for each, the description and the remaining amount come from two OIDs sharing
         // that row number.
         var op = new Supply(SupplyType.Cartridge);
         op.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
         // Convert.ToInt32 throws if the response is not convertible to an integer, and nothing
         // here catches it, so the remaining supplies would not be added.
         op.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.1", _printerDevice));
         // MaxCapacity -2 and a Level copied from StatusRemain are set the same way on all five
         // added supplies.
         op.MaxCapacity = -2;
         op.ColorantValue = "Black";
         op.Level = op.StatusRemain;
         _printerDevice.SuppliesList.Add(op);

         var op2 = new Supply(SupplyType.Cartridge);
         op2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
         op2.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", _printerDevice));
         op2.MaxCapacity = -2;
         op2.ColorantValue = "Cyan";
         op2.Level = op2.StatusRemain;
         _printerDevice.SuppliesList.Add(op2);

         var op3 = new Supply(SupplyType.Cartridge);
         op3.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
         op3.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.3", _printerDevice));
         op3.MaxCapacity = -2;
         op3.ColorantValue = "Magenta";
         op3.Level = op3.StatusRemain;
         _printerDevice.SuppliesList.Add(op3);

         var op4 = new Supply(SupplyType.Cartridge);
         op4.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
         op4.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.4", _printerDevice));
         op4.MaxCapacity = -2;
         op4.ColorantValue = "Yellow";
         op4.Level = op4.StatusRemain;
         _printerDevice.SuppliesList.Add(op4);

         // The fifth supply reads both its description and its remaining amount from row 5 of
         // Epson OIDs, and its part number is cut from that description.
         var op5 = new Supply(SupplyType.WasteTonerBag);
         op5.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.5", _printerDevice).ToString();
         op5.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", _printerDevice));
         op5.MaxCapacity = -2;
         op5.ColorantValue = "NoApply";
         op5.PartNumber = GetPartnumberFromDescription(op5.Description);
         op5.Level = op5.StatusRemain;
         _printerDevice.SuppliesList.Add(op5);

      }

      public override void LoadCountersList()
      {         
         // TotalMono is added after the default engine's counters; Total and Color each sum rows 1
         // and 2, e.g. totals 800 and 200 with colours 300 and 50 give Total 1000, Color 350, Mono
         // 650.
         new EpsonDefaultEngine(_printerDevice).LoadCountersList();

         var opCopy = new Counter();
         opCopy.Type = CounterType.TotalMono;
         opCopy.Total = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice).ToString()) + Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice).ToString());
         opCopy.Color = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice).ToString()) + Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice).ToString());
         opCopy.Mono = opCopy.Total - opCopy.Color;
         Statistic.AddCounter(_printerDevice, opCopy);
      }

      /// <summary>
      /// Returns the last space-separated word, e.g. "Box X 123" gives "123". With no space,
      /// LastIndexOf returns -1 and Remove(0, -1) throws ArgumentOutOfRangeException; a null
      /// description throws NullReferenceException. Both fall to the catch and yield an empty
      /// string.
      /// </summary>
      private string GetPartnumberFromDescription(string description)
      {
            try
            {
                var inverseRefBeginIndex = description.LastIndexOf(" ");
                var partNumber = description.Remove(0, inverseRefBeginIndex);
                return partNumber.TrimStart().TrimEnd();
            }
            catch
            {
                return string.Empty;
            }
      }
   }
}
