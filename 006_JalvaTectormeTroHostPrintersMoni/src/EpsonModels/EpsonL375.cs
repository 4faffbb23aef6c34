/*
 * Describes an Epson model that reports copier, fax, colour, duplex and scan support. Serial
 * number and counters are delegated to an EpsonEcotankEngine made once in the constructor.
 * Firmware is assembled locally from eight Epson SNMP values.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
   internal class EpsonL375 : EpsonStatistics
   {
      private readonly EpsonEcotankEngine epsonEcotankEngine;

      public EpsonL375(PrinterDevice printerDevice)
      {
         _printerDevice = printerDevice;
         epsonEcotankEngine = new EpsonEcotankEngine(_printerDevice);
      }

      public override string GetSerialNumber()
      {
         return epsonEcotankEngine.GetSerialNumber();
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
         try
         {
            // Builds four pairs for n = 1 to 4, each made of the value under the 3.1.n OID and the
            // value under the 2.1.n OID joined by a space, with "¬" between pairs, e.g. "A1 B1¬A2
            // B2¬A3 B3¬A4 B4". Any exception while reading or converting a value discards the
            // whole string, and the method returns empty.
            var fwString = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.3.1.1", _printerDevice).ToString().Trim()
         + " "
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString().Trim() + "¬"
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.3.1.2", _printerDevice).ToString().Trim()
         + " "
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.2", _printerDevice).ToString() + "¬"
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.3.1.3", _printerDevice).ToString().Trim()
         + " "
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString() + "¬"
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.3.1.4", _printerDevice).ToString().Trim()
         + " "
         + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.4", _printerDevice).ToString();
            return fwString;
         }

         catch
         {
            return string.Empty;
         }
         
      }

      public override void LoadCountersList()
      {
         epsonEcotankEngine.LoadCountersList();
      }
   }
}
