/*
 * Describes an Epson model that is a copier, colour, duplex and scanner device without fax. Serial
 * number and counters are delegated to one EpsonEcotankEngine made in the constructor over the
 * same PrinterDevice. Firmware and supplies come from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
   public class EpsonL365 : EpsonStatistics
    {
      private readonly EpsonEcotankEngine epsonEcotankEngine;

      public EpsonL365(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // Receives _printerDevice, so the assignment above must come first; the engine then
            // works on the same device object this class fills.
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
            _printerDevice.IsDuplex = true;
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
