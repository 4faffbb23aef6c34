/*
 * Model class that fixes duplex as false and hands counter loading to a new SharpDefaultEngine
 * over the same device. Every other capability, supply and firmware behaviour is inherited from
 * SharpStatistics.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC300W : SharpStatistics
    {
        public MXC300W(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }
    }
}
