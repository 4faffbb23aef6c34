/*
 * Reports the device as neither copier, fax nor scanner through constants, without asking it.
 * Counters go to a new SharpDefaultEngine, and colour, duplex, supplies and firmware are left to
 * SharpStatistics.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC300P : SharpStatistics
    {
        public MXC300P(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
    }
}
