/*
 * Describes an Epson model that reports every capability (copier, fax, colour, duplex, scan) as
 * supported. Serial number and counters come from one EpsonEcotankEngine built in the constructor
 * around the same PrinterDevice. Firmware and supplies fall back to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonL395 : EpsonStatistics
    {
        private readonly EpsonEcotankEngine epsonEcotankEngine;

        public EpsonL395(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // Built after _printerDevice is assigned because it receives that field.
            this.epsonEcotankEngine = new EpsonEcotankEngine(_printerDevice);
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
            return epsonEcotankEngine.GetSerialNumber();
        }

        public override void LoadCountersList()
        {
            epsonEcotankEngine.LoadCountersList();
        }
    }
}
