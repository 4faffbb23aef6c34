/*
 * Describes an Epson model that sets the copier, colour and scanner flags true and the fax and
 * duplex flags false. One EpsonEcotankEngine is created in the constructor over the same device
 * and serves both the serial number and the counter load. Firmware and supplies are left to the
 * base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
   public class EpsonL3150 : EpsonStatistics
   {
      /// <summary>
      /// Created once per instance and bound to the device given to the constructor, so it is built
      /// only after _printerDevice is set.
      /// </summary>
      private readonly EpsonEcotankEngine epsonEcotankEngine;

      public EpsonL3150(PrinterDevice printerDevice)
      {
         _printerDevice = printerDevice;
         this.epsonEcotankEngine = new EpsonEcotankEngine(_printerDevice);
      }
      public override void GetIsCopier()
      {
         _printerDevice.IsCopier = true;
      }

      public override void GetIsFax()
      {  
         _printerDevice.IsFax = false;
      }

      public override void GetIsColor()
      {
         _printerDevice.IsColor = true;
      }

      public override void GetIsDuplex()
      {
         _printerDevice.IsDuplex = false;
      }

      public override void GetIsScan()
      {
         _printerDevice.IsScan = true;
      }
      public override string GetSerialNumber()
      {
         return epsonEcotankEngine.GetSerialNumber();
      }

      public override void LoadCountersList()
      {
         epsonEcotankEngine.LoadCountersList();
      }
   }
}
