/*
 * Describes one Epson model by handing serial-number and counter reading to an EpsonEcotankEngine
 * bound to the same PrinterDevice. The capability methods do not query the device; they set the
 * copier, fax, color, duplex and scan flags to fixed true values.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonL555 : EpsonStatistics
    {
        /// <summary>
        /// Built once in the constructor after _printerDevice is assigned, so the engine reads from
        /// and writes to the same device object this class reports on.
        /// </summary>
        private readonly EpsonEcotankEngine epsonEcotankEngine;

        public EpsonL555(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            epsonEcotankEngine = new EpsonEcotankEngine(_printerDevice);
        }

        public override string GetSerialNumber()
        {
            return epsonEcotankEngine.GetSerialNumber();
        }


        public override void LoadCountersList()
        {
            epsonEcotankEngine.LoadCountersList();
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
