/*
 * Describes an Epson model with all capabilities set true, delegating firmware, serial and the
 * base counter load to EpsonDefaultEngine. LoadSuppliesList does not call the base class. It
 * builds five supplies itself, four colour cartridges from rows 1 to 4 and a WasteTonerBag from
 * row 5, and hands each to Statistic.AddSupply. LoadCountersList appends a single TotalMono
 * counter after the default engine's counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
   internal class EpsonL15160 : EpsonStatistics
   {
      public EpsonL15160(PrinterDevice printerDevice)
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

      public override void LoadSuppliesList()
      {
         // Row numbers are appended directly to these prefixes, so each constant must end with a
         // dot.
         const string suppliesDescriptionOid = ".1.3.6.1.2.1.43.11.1.1.6.1.";
         const string suppliesMaxcapacityOid = ".1.3.6.1.2.1.43.11.1.1.9.1.";
         const string supplyRemainingOid = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.";
         const string wasteTonerbagDescriptionOid = ".1.3.6.1.4.1.1248.1.2.2.28.1.1.18.1.";
         
         
         // For the four cartridges Level is read from the row under suppliesMaxcapacityOid, not
         // supplyRemainingOid, and the colour is fixed by position rather than read from the
         // device.
         var firstSupply = new Supply(SupplyType.Cartridge);

         firstSupply.Description = SnmpHelper.GetResponse($"{suppliesDescriptionOid}1", _printerDevice).ToString();
            firstSupply.Level = SnmpHelper.GetResponseInt32($"{suppliesMaxcapacityOid}1", _printerDevice);
            firstSupply.MaxCapacity = -2;
         firstSupply.StatusRemain = firstSupply.Level;
         firstSupply.ColorantValue = "Black";
         Statistic.AddSupply(_printerDevice, firstSupply);

         var secondSupply = new Supply(SupplyType.Cartridge);
         secondSupply.Description = SnmpHelper.GetResponse($"{suppliesDescriptionOid}2", _printerDevice).ToString();
            secondSupply.Level = SnmpHelper.GetResponseInt32($"{suppliesMaxcapacityOid}2", _printerDevice);
            secondSupply.MaxCapacity = -2;
         secondSupply.StatusRemain = secondSupply.Level;
         secondSupply.ColorantValue = "Cyan";
         Statistic.AddSupply(_printerDevice, secondSupply);
            
         var thirdSupply = new Supply(SupplyType.Cartridge);
         thirdSupply.Description = SnmpHelper.GetResponse($"{suppliesDescriptionOid}3", _printerDevice).ToString();
            thirdSupply.Level = SnmpHelper.GetResponseInt32($"{suppliesMaxcapacityOid}3", _printerDevice);
            thirdSupply.MaxCapacity = -2;
         thirdSupply.StatusRemain = thirdSupply.Level;
         thirdSupply.ColorantValue = "Magenta";
         Statistic.AddSupply(_printerDevice, thirdSupply);

         var fourthSupply = new Supply(SupplyType.Cartridge);
         fourthSupply.Description = SnmpHelper.GetResponse($"{suppliesDescriptionOid}4", _printerDevice).ToString();
            fourthSupply.Level = SnmpHelper.GetResponseInt32($"{suppliesMaxcapacityOid}4", _printerDevice);
            fourthSupply.MaxCapacity = -2;
         fourthSupply.StatusRemain = fourthSupply.Level;
         fourthSupply.ColorantValue = "Yellow";
         Statistic.AddSupply(_printerDevice, fourthSupply);


         // Only the waste supply reads its description and level from the Epson-specific prefixes,
         // at row 5.
         var fifthSupply = new Supply(SupplyType.WasteTonerBag);
         fifthSupply.Description = SnmpHelper.GetResponse($"{wasteTonerbagDescriptionOid}5", _printerDevice).ToString();
            fifthSupply.Level = SnmpHelper.GetResponseInt32($"{supplyRemainingOid}5", _printerDevice);
            fifthSupply.MaxCapacity = -2;
         fifthSupply.StatusRemain = fifthSupply.Level;
         fifthSupply.ColorantValue = "NoApply";
         // Takes the text after the last "dge" plus one separator; if "dge" is missing,
         // the part number is left empty.
         var dgeIndex = fifthSupply.Description.LastIndexOf("dge");
         // Example: "Maintenance Cartridge AB12" has "dge" at index 18, so the substring starts at
         // 22 and gives "AB12". When "dge" ends the text, as in "Cartridge", 6 + 4 = 10 exceeds
         // the length 9; Math.Min clamps it to 9 and yields an empty part number instead of an
         // exception.
         fifthSupply.PartNumber = dgeIndex < 0 ? string.Empty :
            fifthSupply.Description.Substring(System.Math.Min(dgeIndex + 4, fifthSupply.Description.Length)).Trim();
         Statistic.AddSupply(_printerDevice, fifthSupply);

      }

      public override void LoadCountersList()
      {            
         new EpsonDefaultEngine(_printerDevice).LoadCountersList();

         // Mono is Total minus Color read from row 1, e.g. 500 and 120 give 380.
         var counterTray1 = new Counter(CounterType.TotalMono);
         counterTray1.Total = SnmpHelper.GetResponseInt32($".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice);
         counterTray1.Color = SnmpHelper.GetResponseInt32($".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice);
         counterTray1.Mono = counterTray1.Total - counterTray1.Color;
         Statistic.AddCounter(_printerDevice, counterTray1);
      }
   }
}
