/*
 * Model class with constant capability flags, none of them read from the device: copier, colour,
 * duplex and scan are true, and fax is false. Counters are delegated to a new SharpDefaultEngine
 * over the same device. The supplies override only forwards to SharpStatistics, so supply loading
 * is the base behaviour.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC381 : SharpStatistics
    {
        public MXC381(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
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
    }
}
